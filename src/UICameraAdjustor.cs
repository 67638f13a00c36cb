/*
 * On Awake, enlarges the orthographic size on screens narrower than the target aspect: a 4:3
 * screen gets 1.778 / 1.333 = 1.333. Wider screens keep the camera as it is.
 */
using UnityEngine;

[RequireComponent(typeof(UICamera))]
public class UICameraAdjustor : MonoBehaviour 
{
    private void Awake ()
    {
        UpdateCameraSize();
    }

    private void UpdateCameraSize()
    {
        float aspect = (float)Screen.width / (float)Screen.height;
        float target = 1.7777778f;
        if (aspect < target)
        { 
            GetComponent<Camera>().orthographicSize = target / aspect;
        }
    }
}
