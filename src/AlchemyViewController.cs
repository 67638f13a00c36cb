/*
 * Script component that calls CallMethod with "OnDestroy" when destroyed.
 */
using UnityEngine;

public class AlchemyViewController : Script {

	protected void OnDestroy(){
		CallMethod("OnDestroy");
	}
}
