/*
 * Shows one talent combination. The integer in mData selects an XmlTalentCombination row, whose
 * name and details fill the labels and whose talentId, split on '_', becomes a list of talent
 * heads. Clicking a head opens GeneralsTalentDescPopup with that head's data.
 */
using UnityEngine;

public class UIGeneralsZuHeItemRenderer : UIItemRenderer
{

	private UILabel mLblName;
	private UILabel mLblDesc;
	private UIListContent mListContent;
	private ListCollection mTalents;


	protected override void Start()
	{
		mLblName = UnityHelper.GetLabel(transform,"name");
		mLblDesc = UnityHelper.GetLabel(transform,"desc");
		mListContent = UnityHelper.Get<UIListContent>(transform, "ScrollView/ListContent");
		mListContent.ItemRenderer = AssetManager.LoadAtModule("GeneralsTelentHeadItemRenderer","Generals");
		mListContent.eventHandler = ClickShowIetm;
		mTalents = new ListCollection();
		base.Start();
	}

	protected override void CommitData ()
	{
		if(mData != null)
		{
			// talentId must have at least two parts. Parts equal to "0" are skipped and parts
			// after the fourth are ignored, so 12_0_34 gives the heads 12 and 34.
			int id = (int)mData;
			XmlTalentCombination tmpHp = XmlModel.Get<XmlTalentCombination>(id);
			string[] talents = tmpHp.talentId.Split('_');
			mLblName.text = tmpHp.name;
			mLblDesc.text = tmpHp.details;
			// The same collection is reused, so it is cleared before each rebuild.
			mTalents.Clear();
			GeneralsTalentHeadData tmp = new GeneralsTalentHeadData();
			tmp.spriteName = talents[0];	
			tmp.isLight = false;
			if(tmp.spriteName != "0")
			{
				mTalents.Add(tmp);
			}
			

			GeneralsTalentHeadData tmp1 = new GeneralsTalentHeadData();
			tmp1.spriteName = talents[1];
			tmp1.isLight = false;
			if(tmp1.spriteName != "0")
			{
				mTalents.Add(tmp1);
			}
			

			if(talents.Length >= 3)
			{
				GeneralsTalentHeadData tmp2 = new GeneralsTalentHeadData();
				tmp2.spriteName = talents[2];
				tmp2.isLight = false;
				if(tmp2.spriteName != "0")
				{
					mTalents.Add(tmp2);
				}
				

				if(talents.Length == 4)
				{
					GeneralsTalentHeadData tmp3 = new GeneralsTalentHeadData();
					tmp3.spriteName = talents[3];
					tmp3.isLight = false;
					if(tmp3.spriteName != "0")
					{
						mTalents.Add(tmp3);
					}
					
				}
			}
			mListContent.DataProvider = mTalents;
		}
	}

	private void ClickShowIetm(string type,object data)
	{
		GeneralsTalentDescPopup.Show(data as GeneralsTalentHeadData);
	}
}
