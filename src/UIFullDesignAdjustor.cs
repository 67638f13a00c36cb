/*
 * Scales the object once at Start by how far the screen aspect is from the target in either
 * direction. For example, 2340x1080 gives 2.167 / 1.778 = 1.22. The factor is never below 1, so
 * the object never shrinks.
 */
using UnityEngine;

public class UIFullDesignAdjustor : MonoBehaviour 
{
    private void Start ()
    {
        UpdateBackground();
    }

    private void UpdateBackground()
    {
        float aspect = (float)Screen.width / (float)Screen.height;
        float target = 1.7777778f;

        float rate = 0f;
        if (aspect > target)
        {
            rate = aspect / target;
        }
        else
        {
            rate = target / aspect;            
        }
        transform.localScale *= rate;
    }
}
