/*
 * Script component that calls CallMethod with "OnDestroy" when destroyed.
 */
using UnityEngine;

public class AlchemyMedicineViewController : Script {

	protected void OnDestroy(){
		CallMethod("OnDestroy");
	}
}
