/*
 * Tab button for the seven-day panel; the shared selection state comes from the statics
 * UISevenDayItemRender.INDEX and PAGE. Start localizes day tabs and disables unavailable ones.
 * CommitData draws the normal, selected, arrow and red-dot sprites and titles page tabs from
 * XmlSevenTasks. A click on a tab that is not already current marks it selected, redraws it and
 * raises "Select" with its DayBtnValue.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 七天item
/// </summary>
public class UISevenDayDayItemRender : UIItemRenderer
{
    private UISprite mNormalSprite;
    private UISprite mSelectSprite;
    private UISprite mSelectArrow;
    private UISprite mRedPointSprite;
    private UILabel mLabel;

    private ArrayList mXmlSevenTasks;

    //初始化
    protected override void Start()
    {
        mLabel = UnityHelper.GetLabel(transform, "label");
        mNormalSprite = UnityHelper.GetSprite(transform, "normal");
        mSelectSprite = UnityHelper.GetSprite(transform, "select");
        mSelectArrow = UnityHelper.GetSprite(transform, "select/arrow");
        mRedPointSprite = UnityHelper.GetSprite(transform, "redpoint");

        base.Start();

        DayBtnValue dayValue = (mData as DayBtnValue);
        //没有标题的为低标签,标题就用静态标签
        if (dayValue.page == -1)
        {
            // Day tabs, marked by page -1, use a localized key built from the day index, such as
            // "sevenday_day3" for index 3.
            mLabel.text = string.Format(XmlModel.GetLanguage(string.Format("sevenday_day{0}", dayValue.index)));
        }
        // A disabled tab hides its normal sprite, shows the disable sprite and turns off its
        // collider so it gets no clicks. CommitData also keeps the normal sprite hidden, because
        // it requires isEnable.
        if (!dayValue.isEnable)
        {
            mNormalSprite.enabled = dayValue.isEnable;
            UISprite disableSprite = UnityHelper.GetSprite(transform, "disable");
            disableSprite.enabled = !dayValue.isEnable;
            BoxCollider collider = GetComponent<BoxCollider>();
            collider.enabled = dayValue.isEnable;
        }
        UIEventListener.Get(gameObject).onClick = OnSelectBtn;
    }

    /// <summary>
    /// 提交数据
    /// </summary>
    protected override void CommitData()
    {
        DayBtnValue dayValue = (mData as DayBtnValue);
        mNormalSprite.enabled = dayValue.isEnable && !dayValue.isSelect;
        mSelectSprite.enabled = dayValue.isEnable && dayValue.isSelect;
        mSelectArrow.enabled = dayValue.isEnable && dayValue.isSelect;//箭头也显示
        mRedPointSprite.enabled = dayValue.isRedPoint;
        ChangePageBtnTitle(dayValue);
    }

    /// <summary>
    /// 修改页签下的对应分页标题
    /// </summary>
    /// <param name="dayValue"></param>
    private void ChangePageBtnTitle(DayBtnValue dayValue)
    {
        if (dayValue.page == -1) return;
        // The task table is fetched once per renderer and reused. The title comes from the first
        // task whose open_day equals the current INDEX and whose task_page equals this tab's page.
        if (mXmlSevenTasks == null)
        {
            mXmlSevenTasks = XmlModel.GetAll("XmlSevenTasks");
        }
        foreach (XmlSevenTasks item in mXmlSevenTasks)
        {
            if (UISevenDayItemRender.INDEX == item.open_day && dayValue.page == item.task_page)
            {
                mLabel.text = item.task_title;
                break;
            }
        }
    }
    /// <summary>
    /// 按钮选择回调
    /// </summary>
    /// <param name="gameObj"></param>
    private void OnSelectBtn(GameObject gameObj)
    {
        DayBtnValue dayValue = (mData as DayBtnValue);
        //防止再点重复刷新页面
        if (UISevenDayItemRender.INDEX == dayValue.index && dayValue.index != -1)
            return;
        if (UISevenDayItemRender.PAGE == dayValue.page && dayValue.page != -1)
            return;
        dayValue.isSelect = true;
        CommitData();
        if (eventHandler != null)
        {
            eventHandler("Select", mData);
        }
    }
}
