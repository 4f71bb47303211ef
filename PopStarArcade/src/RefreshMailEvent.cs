/*
 * Click handler that sets isFreshNum on the shared SingleClass instance; the flag stays set until
 * something clears it.
 */
using UnityEngine;

public class RefreshMailEvent : MonoBehaviour {

    public void ClickEvent() {
        SingleClass.GetInstance().isFreshNum = true;
    }
}
