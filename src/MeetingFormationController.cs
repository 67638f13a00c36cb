/*
 * Passes Unity's OnDestroy on to CallMethod as "OnDestroy", with a null argument.
 */
using UnityEngine;

public class MeetingFormationController : Script
{


    private void OnDestroy()
    {
        CallMethod("OnDestroy", null);
    }
}
