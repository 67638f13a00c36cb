/*
 * Draws one row of sweep results. The row size is fixed at 450 by 165. Start looks up the child
 * widgets and sets up an award list with its own item renderer. CommitData takes a
 * FightMapResultData and stripes the background by index parity. An index of 10000 or more shows
 * only the finish label. Any other index shows the round title, then fills the award list with the
 * base rewards followed by the extra rewards.
 */
using UnityEngine;

/// <summary>
/// 远征扫荡
/// </summary>
public class UIExpeditionSweepItemRenderer : UIActualSizeItemRenderer
{
    private GameObject goNormal;

    private UISprite mSprBack;

    private UILabel mLblTitle;

    private UILabel mLblEnd;

    private UIListContent mList;

    protected override void Start()
    {
        mActualWidth = 450;
        mActualHeight = 165;
        goNormal = UnityHelper.GetObject(transform, "Normal");
        mSprBack = UnityHelper.GetSprite(transform, "BackGround");
        mLblTitle = UnityHelper.GetLabel(transform, "Normal/Title");

        mLblEnd = UnityHelper.GetLabel(transform, "End");
        mLblEnd.text = XmlModel.GetLanguage("expedition_sweepFinish");
     
        mList = UnityHelper.Get<UIListContent>(transform, "Normal/ListAward/List");
        mList.DataProvider = new ListCollection();
        mList.ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");

        base.Start();
    }
    protected override void CommitData()
    {
        if (mData != null)
        {
            // Data can arrive before Start has run, so the widgets are looked up on demand first.
            if (!mIsStart)
            {
                Start();
            }
            FightMapResultData data = mData as FightMapResultData;
            // Even rows hide the background and odd rows show it, so rows 1, 2, 3 go shown,
            // hidden, shown.
            if (data.index % 2 == 0)
            {
                mSprBack.gameObject.SetActive(false);
            }
            else
            {
                mSprBack.gameObject.SetActive(true);
            }
            //当index >= 10000 代表排序显示在最后面
            if (data.index >= 10000)
            {
                // For example, index 10000 hides the title and awards and leaves only the finish
                // text.
                goNormal.SetActive(false);
                mLblEnd.gameObject.SetActive(true);
            }
            else
            {
                goNormal.SetActive(true);
                mLblEnd.gameObject.SetActive(false);
                mLblTitle.text = string.Format(XmlModel.GetLanguage("expedition_sweepTimes"), data.index);
                //奖励
                mList.DataProvider.Clear();
                // A null or empty reward array is skipped. The list was cleared first so that a
                // reused row shows no old rewards.
                if (data.value.reward_info != null && data.value.reward_info.Length > 0)
                {
                    for (int i = 0; i < data.value.reward_info.Length; i++)
                    {
                        mList.DataProvider.Add(data.value.reward_info[i]);
                    }
                }
                // Extra rewards are added after the base rewards in the same list.
                if (data.value.extreward_info != null && data.value.extreward_info.Length > 0)
                {
                    for (int i = 0; i < data.value.extreward_info.Length; i++)
                    {
                        mList.DataProvider.Add(data.value.extreward_info[i]);
                    }
                }

            }
        }
    }
}
