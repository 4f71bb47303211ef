/*
 * A component whose Start and OnGUI have empty bodies.
 */
using UnityEngine;

public class UpdateScokeScript : MonoBehaviour {
	string text = string.Empty;
	void Start () {
	
	}

	void OnGUI()
	{
	}
}
