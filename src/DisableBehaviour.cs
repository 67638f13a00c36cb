/*
 * Switches itself off in Start; a subclass that overrides Start must call the base method to keep
 * that.
 */
using UnityEngine;

public class DisableBehaviour : MonoBehaviour
{
    protected virtual void Start()
    {
        enabled = false;
    }
}
