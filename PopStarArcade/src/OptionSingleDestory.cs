/*
 * Destroys its own game object half a second after it starts.
 */
using UnityEngine;
using System.Collections;

public class OptionSingleDestory : MonoBehaviour {

	void Start () {
        StartCoroutine("OptionDestory");
	}

    IEnumerator OptionDestory() {
        // Waits in scaled time, so a zero time scale delays destruction.
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
