/*
 * Overrides OnDestroy to pass the call to CallMethod as "OnDestroy" with null.
 */
using UnityEngine;

public class MarketWeaponController : Controller
{
    

    protected override void OnDestroy()
    {
        CallMethod("OnDestroy", null);
    }
}
