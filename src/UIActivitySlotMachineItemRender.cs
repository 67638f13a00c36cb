/*
 * Shows a slot-machine symbol by taking its sprite name from a fixed table, indexed by the data's
 * id.
 */
using UnityEngine;

public class UIActivitySlotMachineItemRender : UIItemRenderer {

	private UISprite mNum;
	
	private static string[] ICON = {"12030055", "12030056", "12030057", "12030058", "12030059", "12030060", "12030062", "12030063", "12030064"};

	protected override void Start ()
	{
		mNum = UnityHelper.GetSprite (transform, "Num");
		base.Start ();
	}

	protected override void CommitData ()
	{
		MachineChooseListValue value = mData as MachineChooseListValue;
		// id indexes ICON directly, so it must be 0 to 8.
		mNum.spriteName = ICON [value.id];
	}
}
