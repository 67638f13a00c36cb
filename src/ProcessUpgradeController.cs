/*
 * Forwards Unity's OnDestroy to the tab view's handler through CallMethod.
 */
using UnityEngine;

public class ProcessUpgradeController : TabView
{
    private void OnDestroy()
    {
        CallMethod("OnDestroy", null);
    }
}
