/*
 * Shows a resurrection message on a camera-rendered panel. Start needs a Camera on the same object
 * and chooses the text by isOnlineOrVideo.
 */
using UnityEngine;

public class ResurrectionUI : MonoBehaviour {

    public UILabel labelText;
    public bool isOnlineOrVideo;//true:在线视频,false:本地视频

    private Camera cam;
    private string textContent;

    // Use this for initialization
    void Start()
    {
        Debug.LogWarning("wwwwww");
        cam = GetComponent<Camera>();
        // Cameras with higher depth render later, so 180 draws this view over cameras with lower
        // depth.
        cam.depth = 180;
        if (isOnlineOrVideo) {
            textContent = "网络不给力，请检查网络状况后观看视频，继续通关";
            labelText.text = textContent;
        } else {
            textContent = "没有可观看的广告，\n无法免费复活";
            labelText.text = textContent;
        }
    }
}
