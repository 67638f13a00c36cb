/*
 * A controller with an empty constructor whose OnDestroy forwards to a method named "OnDestroy"
 * through CallMethod.
 */
using UnityEngine;
using LitJson;

public class SmithyStrengthenController : Controller
{

    public SmithyStrengthenController()
    {

    }

    protected override void OnDestroy()
    {
        base.CallMethod("OnDestroy",null);
    }

}
