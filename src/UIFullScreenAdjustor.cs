/*
 * Sizes the UIWidget and the BoxCollider, whichever of them exist, to Config.RealWidth by
 * Config.RealHeight once at Start, then turns the component off. The collider gets zero depth.
 */
using UnityEngine;

public class UIFullScreenAdjustor : MonoBehaviour 
{
    private void Start ()
    {
        Resize();
        enabled = false;
	}

    [ContextMenu("Execute")]
    public void Resize()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.width = (int)Config.RealWidth;
            widget.height = (int)Config.RealHeight;    
        }

        BoxCollider collider = GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.size = new Vector3(Config.RealWidth, Config.RealHeight, 0);
        }
    }
}
