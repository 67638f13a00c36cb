/*
 * Runs the invite-friends tab: it shows the player's invite code, copies it, opens the invite
 * popup and lists invite rewards. Start registers two FriendModel observers and requests the view
 * data. The open-view reply fills in the code and reward list, a reward click sends a claim
 * request, and the claim reply marks the claimed row as Got. The claimed row is identified through
 * the static UIInvideRewardItemRender.NEED_GOLD_NUM, which the item renderer sets just before
 * raising its click event. Both observers are removed on destroy.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 邀请好友界面
/// </summary>
public class InvideFriendViewController : Controller
{
    private FriendModel mModel;
    private UILabel mInvideCode;        //邀请码
    /// <summary>
    /// Stays null until OnCopy runs.
    /// </summary>
    private TextEditor mCopyCode;       //用于拷贝
    private UIListContent mRewardList;
    private ArrayList mXmlInvideNum;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        UILabel tipLabel = UnityHelper.GetLabel(transform, "InvideCode/InvideCodeTip");
        tipLabel.text = XmlModel.GetLanguage("invide_invidecode");
        mInvideCode = UnityHelper.GetLabel(transform, "InvideCode");

        UILabel copy = UnityHelper.GetLabel(transform, "btnCopy/lbCopy");
        copy.text = XmlModel.GetLanguage("invide_copy");
        UILabel invideFB = UnityHelper.GetLabel(transform, "btnInvideFB/lbInvideFB");
        invideFB.text = XmlModel.GetLanguage("invide_invidefb");

        mRewardList = UnityHelper.Get<UIListContent>(transform, "rewardView/listContent");
        mRewardList.ItemRenderer = AssetManager.LoadAtModule("InvideRewardItemRender", "Setting/Item");
        mRewardList.eventHandler = OnGetReward;

        mModel = ModelManager.GetModel<FriendModel>();
        mModel.AddObserver("Open_invide_view", DisplayInvideView);
        mModel.AddObserver("Get_invide_reward", GetInvideRewardCallBack);

        mModel.RequestOpenInvideView(true);

        base.Start();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unregisters the two handlers added in Start; the null check covers a view destroyed
        // before Start assigned mModel.
        RemoveModelObserver();
    }

    public void RemoveModelObserver()
    {
        if (mModel != null)
        {
            mModel.RemoveObserver("Open_invide_view", DisplayInvideView);
            mModel.RemoveObserver("Get_invide_reward", GetInvideRewardCallBack);
        }
    }

    /// <summary>
    /// 展示邀请界面
    /// </summary>
    /// <param name="obj"></param>
    private void DisplayInvideView(object obj)
    {
        InvivationValue value = (obj as InvivationValue);
        mInvideCode.text = value.code_key;
        // Stored in a static before the list is built, because each reward row reads
        // InvideRewardValue.cur when it renders its progress text.
        InvideRewardValue.cur = value.cur;
        SetRewardView(value.reward);
    }

    /// <summary>
    /// 显示奖励数据
    /// </summary>
    /// <param name="taskValue"></param>
    private void SetRewardView(InvationRewardValue[] taskValue)
    {
        mXmlInvideNum = XmlModel.GetAll("XmlInvideNum");
        ListCollection data = new ListCollection();
        // Each server entry is matched to the first XmlInvideNum row whose need_gold equals its
        // num, in server order, and entries with no matching row are dropped. For example, nums 5
        // and 10 checked against rows 5, 10 and 20 give two items.
        foreach (InvationRewardValue temp in taskValue)
        {
            foreach (XmlInvideNum xml in mXmlInvideNum)
            {
                if (xml.need_gold == temp.num)
                {
                    InvideRewardValue value = new InvideRewardValue(xml);
                    value.state = temp.stat;
                    data.Add(value);
                    break;
                }
            }
        }
        mRewardList.DataProvider = data;
    }

    /// <summary>
    /// 领取奖励的回调
    /// </summary>
    /// <param name="obj"></param>
    private void GetInvideRewardCallBack(object obj)
    {
        // Finds the first row whose need_gold equals the value stored by the clicked renderer,
        // marks it Got, and refreshes only that row.
        foreach (InvideRewardValue xmlReward in mRewardList.DataProvider)
        {
            if (xmlReward.xml.need_gold == UIInvideRewardItemRender.NEED_GOLD_NUM)
            {
                xmlReward.state = (int)UIInvideRewardItemRender.ButtonType.Got;
                mRewardList.DataProvider.UpdateItem(xmlReward);
                break;
            }
        }
    }

    /// <summary>
    /// 复制
    /// </summary>
    public void OnCopy()
    {
        AudioManager.PlayButtonSound();
        mCopyCode = new TextEditor();
        mCopyCode.content = new GUIContent(mInvideCode.text);
        mCopyCode.OnFocus();
        mCopyCode.Copy();
    }

    /// <summary>
    /// 展示FB好友选择列表
    /// </summary>
    public void OnInvideFBFriend()
    {
        AudioManager.PlayButtonSound();
        string code = mInvideCode.text;
        InvideFBFriendPopup.Show(gameObject.transform.parent, code);
    }

    /// <summary>
    /// 奖励item选中后的回调函数
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    public void OnGetReward(string type, object data)
    {
        // Only the "RewardEquip" event is handled; its data is the boxed need_gold int, which is
        // sent as the reward id.
        if ("RewardEquip" == type)
        {
            int taskId = (int)data;
            mModel.RequestGetInvideReward(taskId);
        }
    }
}
