/*
 * Passes Unity's OnDestroy on to the scripted method of the same name.
 */
using UnityEngine;

public class FamilyActivityController : Script 
{
    protected void OnDestroy()
    {
        CallMethod("OnDestroy", null);
    }
    
}
