/*
 * Shows freeButton only when the offer-wall manager's hidestatus is true, which relies on that
 * manager's Start having already set instance.
 */
using UnityEngine;

public class AlvaraFreeCoin : MonoBehaviour {
	public GameObject freeButton;
	// Use this for initialization
	void Start () {
		bool isHidden = AlvaraOffterWallManager.instance.hidestatus;
		Logger.Log ("hidestatus : "+isHidden);
		freeButton.SetActive(isHidden);
	}
	

}
