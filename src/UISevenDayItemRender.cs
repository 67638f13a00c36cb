/*
 * Tab button for the seven-day panel. Its static INDEX and PAGE hold the current day and page, and
 * both this class and UISevenDayDayItemRender read them. Start localizes day tabs and disables
 * unavailable ones, and CommitData draws the normal, selected and red-dot sprites and titles page
 * tabs. A click on a tab that is not already current marks it selected and raises "Select".
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 七天item
/// </summary>
public class UISevenDayItemRender : UIItemRenderer
{
    private UISprite mNormalSprite;
    private UISprite mSelectSprite;
    private UISprite mRedPointSprite;
    private UILabel mLabel;

    private ArrayList mXmlSevenTasks;

    /// <summary>
    /// 这个是七天系统有几天数据
    /// </summary>
    public static int INDEX = 1;
    public static int PAGE = 1;

    //初始化
    protected override void Start()
    {
        mLabel = UnityHelper.GetLabel(transform, "label");
        mNormalSprite = UnityHelper.GetSprite(transform, "normal");
        mSelectSprite = UnityHelper.GetSprite(transform, "select");
        mRedPointSprite = UnityHelper.GetSprite(transform, "redpoint");

        base.Start();

        DayBtnValue dayValue = (mData as DayBtnValue);
        //页签显示处理
        //没有标题的为低标签,标题就用静态标签
        if (dayValue.page == -1)
        {
            // Day tabs, marked by page -1, take their text from a key built on the day index, such
            // as "sevenday_day2" for index 2; page tabs are titled later in CommitData.
            mLabel.text = string.Format(XmlModel.GetLanguage(string.Format("sevenday_day{0}", dayValue.index)));
        }
        if (!dayValue.isEnable)
        {
            mNormalSprite.enabled = dayValue.isEnable;
            UISprite disableSprite = UnityHelper.GetSprite(transform, "disable");
            disableSprite.enabled = !dayValue.isEnable;
            BoxCollider collider = GetComponent<BoxCollider>();
            // Turning off the collider stops clicks on a disabled tab, and the normal sprite stays
            // hidden because CommitData also requires isEnable.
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
        // Loaded once per renderer. The first task matching the current INDEX and this tab's page
        // supplies the title; with no match, the label keeps its previous text.
        if (mXmlSevenTasks == null)
        {
            mXmlSevenTasks = XmlModel.GetAll("XmlSevenTasks");
        }
        foreach (XmlSevenTasks item in mXmlSevenTasks)
        {
            if (INDEX == item.open_day && dayValue.page == item.task_page)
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
        if (INDEX == dayValue.index && dayValue.index != -1)
            return;
        if (PAGE == dayValue.page && dayValue.page != -1)
            return;
        dayValue.isSelect = true;
        CommitData();
        if (eventHandler != null)
        {
            eventHandler("Select", mData);
        }
    }
}
