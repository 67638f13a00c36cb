/*
 * Forwards Unity's OnDestroy to CallMethod by name.
 */
using UnityEngine;

public class ExpeditionController : Controller
{
    protected override void OnDestroy()
    {
        CallMethod("OnDestroy");
    }
}
