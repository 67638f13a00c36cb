/*
 * Base item renderer adding an eventHandler through which items report events.
 */
using UnityEngine;

public class UIItemRenderer : UIScriptBehaviour
{
    public TypeEventHandler eventHandler;
}
