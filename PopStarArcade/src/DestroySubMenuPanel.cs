/*
 * Removes its own GameObject at Start when the title screen's recorded login type is
 * single-player.
 */
using UnityEngine;
using PopStarArcade;

public class DestroySubMenuPanel : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        if (Title.Get.login == Title.LoginType.Single)
        {
            Destroy(gameObject);
        }
    }
}
