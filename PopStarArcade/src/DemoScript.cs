/*
 * Draws four stacked buttons, and each press enables only the matching offer-wall manager
 * component while disabling the other three. All four components are fetched once in Start, so
 * they must sit on this same GameObject.
 */
using UnityEngine;

public class DemoScript : MonoBehaviour {
	DianRuManagerUnity dianru;
	DMOfferWallManagerUnity dmofferWall;
	LimeiManagerUnity limei;
	YouMiManagerUnity youmi;
	
	// Use this for initialization
	void Start () {
		dianru = GetComponent<DianRuManagerUnity>();
		dmofferWall = GetComponent<DMOfferWallManagerUnity>();
		limei = GetComponent<LimeiManagerUnity>();
		youmi = GetComponent<YouMiManagerUnity>();
	}
	void OnGUI()
	{
		GUILayout.BeginVertical();
		if (GUILayout.Button("dianru"))
		{            
			enabledHide(dianru);
		}
		GUILayout.Space(10);
		if (GUILayout.Button("dmofferWall"))
		{            
			enabledHide(dmofferWall);
		}
		GUILayout.Space(10);
		if (GUILayout.Button("limei"))
		{            
			enabledHide(limei);
		}
		GUILayout.Space(10);
		if (GUILayout.Button("youmi"))
		{            
			enabledHide(youmi);
		}	
		GUILayout.Space(10);
		GUILayout.EndVertical();
	}
	//xianshi huozheshi yincanggongshi
	void enabledHide(MonoBehaviour mono)
	{
		// Everything is disabled first, so passing any one of them leaves exactly that one
		// enabled.
		dianru.enabled = false;
		dmofferWall.enabled = false;
		limei.enabled = false;
		youmi.enabled = false;
		mono.enabled = true;
	}
}
