/*
 * On Start, clears EscapeInput.isExit and sets AlvaraHelper.u3dBillboardFromFWQ to true.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
        EscapeInput.isExit = false;
        AlvaraHelper.u3dBillboardFromFWQ = true;
	}
 
}
