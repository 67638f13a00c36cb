/*
 * Shows a chapter's name from its XmlExpeditionChapter, with each '|' replaced by ':'.
 */
using UnityEngine;

public class UIExpeditionMapNameItemRenderer : UIItemRenderer
{
	private UILabel mLblName;

	protected override void Start()
	{
		mLblName = UnityHelper.GetLabel(transform, "Label");

		base.Start();
	}

	protected override void CommitData()
	{
		if(mData != null)
		{
			ExpeditionChapterData data = mData as ExpeditionChapterData;
            mLblName.text = data.xml.name.Replace("|",":");
		}	
	}
}
