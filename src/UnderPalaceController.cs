/*
 * A window whose OnDestroy only forwards through CallMethod.
 */
using UnityEngine;

public class UnderPalaceController : Window
{
    private void OnDestroy()
    {
        base.CallMethod("OnDestroy");
    }
}
