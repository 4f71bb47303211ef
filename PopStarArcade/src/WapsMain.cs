/*
 * A test screen that initialises WapsManagerPlugin in Start and draws a points label and five
 * buttons. The buttons call the plugin's offer, pop-up, point query, award and spend actions.
 * Award and spend both use a fixed amount of 10. updatePoints1 replaces the label text with the
 * string it receives.
 */
using UnityEngine;

public class WapsMain : MonoBehaviour {
		
	
	public Texture adShowBtn;
	public Texture popShowBtn;
	public Texture offerShowBtn;
	public Texture getPointsBtn;
	
	
	public Texture userPoints;
	
	
	public GUISkin myskin;

	
	public string pointStr = "points:0";
	void Start() {
		WapsManagerPlugin.init();		
	}
	
	void OnGUI() {
		GUI.skin = myskin;

		GUI.Label(new Rect(30, 130, 240, 40), pointStr);

		

		if (GUI.Button(new Rect(30, 160, 260, 40), "show Offer"))
		{
			WapsManagerPlugin.offerShowAction();
		}
		
		if (GUI.Button(new Rect(30,210, 260, 40),"show PopAd"))
		{
			WapsManagerPlugin.popShowAction();
		}
		
		if (GUI.Button(new Rect(30, 260, 260, 40), "getPoints"))
		{
			WapsManagerPlugin.getPointsAction();
		}
		
		if (GUI.Button(new Rect(30, 310, 260, 40), "Points +10"))
		{
			WapsManagerPlugin.awardPointsAction(10);
		}
		
		if (GUI.Button(new Rect(30, 360, 260, 40), "Points -10"))
		{
			WapsManagerPlugin.spendPointsAction(10);
		}
		
	}
	
	
	private void updatePoints1(string str) {
		pointStr = str;
	}
}
