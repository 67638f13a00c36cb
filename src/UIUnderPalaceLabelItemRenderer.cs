/*
 * Shows one text line in the palace chart list, either a victory line built from a
 * PalaceChartRightValue or a plain string. Setup is lazy, so CommitData works even when it runs
 * before Start.
 */
using UnityEngine;

public class UIUnderPalaceLabelItemRenderer : UIActualSizeItemRenderer
{
    private UILabel mLblShow;
    private bool mIsInitialize;

    protected override void Start()
    {
        if (!mIsInitialize)
            Initialize();
    }

    protected virtual void Initialize()
    {
        mLblShow = UnityHelper.GetLabel(transform, "Label");
        // The flag is set here, so Start and CommitData together run this lookup and base.Start at
        // most once.
        mIsInitialize = true;
        base.Start();
    }

    protected override void CommitData()
    {
        if (!mIsInitialize)
            Initialize();

        if (mData != null)
        {
            if (mData is PalaceChartRightValue)
            {
                PalaceChartRightValue pv = mData as PalaceChartRightValue;
                XmlMausoleumStrong xml = XmlModel.Get<XmlMausoleumStrong>(pv.npc_id);
                string npcName = xml.name;
                string rewardName = string.Empty;
                // Each reward appends "name * num " using the name from XmlEquip, so two rewards
                // read like "A * 1 B * 3 ".
                for (int i = 0; i < pv.reward.Length; i++)
                {
                    XmlEquip equipXml = XmlModel.Get<XmlEquip>(pv.reward[i].bid);
                    rewardName = rewardName + equipXml.item_name + " * " + pv.reward[i].num + " ";  
                }
                mLblShow.text = string.Format(XmlModel.GetLanguage("under_victory"), npcName, rewardName);
                // The label's size becomes the row's actual size, and the collider gets 30 extra
                // height.
                mActualWidth = mLblShow.width;
                mActualHeight = mLblShow.height;
                transform.GetComponent<BoxCollider>().size = new Vector3(mActualWidth, mActualHeight + 30);
            }
            else if (mData is string )
            {
                string s = mData as string;
                mLblShow.text = s;
            }
        }
    }
}
