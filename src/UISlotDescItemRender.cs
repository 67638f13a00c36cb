/*
 * Fills a slot description row's image and reward count, and hides the row's own background sprite
 * depending on its position.
 */
using UnityEngine;

public class UISlotDescItemRender : UIItemRenderer {

	private const int index=4;
	private const int boundary=1;
	
	protected override void CommitData ()
	{
		XmlSlotDesc value = mData as XmlSlotDesc;
		UnityHelper.GetSprite(transform,"image").spriteName=value.imageid;
		UnityHelper.GetLabel(transform,"lbRewardNum").text = value.num;
		SetBackground();
	}
	void SetBackground(){
		XmlSlotDesc value=mData as XmlSlotDesc;
		// Rows are taken in groups of four, and positions 2 and 3 hide the sprite: index 2, 3, 6
		// and 7 hide it, while 0, 1, 4 and 5 keep it.
		if(value.index%index>boundary){
			GetComponent<UISprite>().enabled=false;
		}
	}
}
