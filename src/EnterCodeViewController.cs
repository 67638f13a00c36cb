/*
 * Shows the invitation-code panel. Start subscribes to two FriendModel notifications and asks the
 * model for the invitation state, and every reply is handled by DisplayEnterCodeView. That method
 * shows one of two child panels: the invited panel, filled with the inviter's name and level, or
 * the code-entry panel with rewards from the XmlInvideReward table. OnReturnCode sends a typed
 * code through the model. A successful entry shows a reward tip and redraws the panel from the new
 * reply. OnSendEMail uses the nickname stored when the invited panel was drawn.
 */
using System.Collections;
using UnityEngine;

public class EnterCodeViewController : Controller
{
    private FriendModel mModel;

    private GameObject mInvidedView;
    private UILabel mlbCharacter;//玩家昵称标签
    private UILabel mlbLevel;//玩家等级
    private GameObject mEnterView;
    private string mNickName;

    protected override void Start()
    {
        // Both panels are looked up once here, and DisplayEnterCodeView toggles them so that
        // exactly one is active.
        mInvidedView = UnityHelper.GetObject(transform, "InvidedView");
        mEnterView = UnityHelper.GetObject(transform, "EnterView");

        mModel = ModelManager.GetModel<FriendModel>();
        // The observers are added before the request, so any notification the request raises
        // reaches this view.
        mModel.AddObserver("Open_invide_view", DisplayEnterCodeView);
        mModel.AddObserver("Enter_code_success", EnterCodeSuccess);
        mModel.RequestOpenInvideView(false);

        base.Start();
    }

    protected override void OnDestroy()
    {
        // mModel stays null if Start never ran, and then there are no observers to remove.
        if (mModel != null)
        {
            mModel.RemoveObserver("Open_invide_view", DisplayEnterCodeView);
            mModel.RemoveObserver("Enter_code_success", EnterCodeSuccess);
        }
    }

    private void EnterCodeSuccess(object obj)
    {
        LabelAlert.Show(XmlModel.GetLanguage("invide_rewardtip"));
        DisplayEnterCodeView(obj);
    }

    private void DisplayEnterCodeView(object obj)
    {
        InvivationValue invivation = obj as InvivationValue;
        // A nonzero be_invite_level counts as already invited, and level 0 sends the player to
        // code entry.
        if (invivation.be_invate_info.be_invite_level != 0)//登录玩家被邀请过
        {
            mInvidedView.SetActive(true);
            mEnterView.SetActive(false);
            SetInvidedView();
            mNickName = invivation.be_invate_info.be_invite_name;
            // SetInvidedView has just reset both labels to their localized prefixes, so += appends
            // each value once per redraw, e.g. the level prefix followed by "12" for level 12.
            mlbCharacter.text += mNickName;
            mlbLevel.text += invivation.be_invate_info.be_invite_level;
        }
        else //未被邀请
        {
            mInvidedView.SetActive(false);
            mEnterView.SetActive(true);
            SetEnterView();
        }
    }

    private void SetInvidedView()
    {
        UILabel lbTitle = UnityHelper.GetLabel(transform, "InvidedView/background/lbTitle");
        lbTitle.text = XmlModel.GetLanguage("invide_beinvided");

        UILabel lbInvideInfo = UnityHelper.GetLabel(transform, "InvidedView/background/lbInvideInfo");
        lbInvideInfo.text = XmlModel.GetLanguage("invide_invideinfo");

        mlbCharacter = UnityHelper.GetLabel(transform, "InvidedView/background/lbCharacter");
        mlbCharacter.text = XmlModel.GetLanguage("invide_character");

        mlbLevel = UnityHelper.GetLabel(transform, "InvidedView/background/lbLevel");
        mlbLevel.text = XmlModel.GetLanguage("invide_level");

        UILabel lbSendBtn = UnityHelper.GetLabel(transform, "InvidedView/background/btnSendEmail/lbSendBtn");
        lbSendBtn.text = XmlModel.GetLanguage("invide_sendEmail");
    }

    private void SetEnterView()
    {
        UILabel lbEnterTip = UnityHelper.GetLabel(transform, "EnterView/background/lbEnterTip");
        lbEnterTip.text = XmlModel.GetLanguage("invide_entertip");

        UILabel lbRewardTip = UnityHelper.GetLabel(transform, "EnterView/background/lbRewardTip");
        lbRewardTip.text = XmlModel.GetLanguage("invide_entergettip");

        UILabel lbConfirmBtn = UnityHelper.GetLabel(transform, "EnterView/background/btnConfirm/lbConfirm");
        lbConfirmBtn.text = XmlModel.GetLanguage("com_confirm");
        SetReward();
    }

    private void SetReward()
    {
        // Only the first table row is used, because the loop fills the list from that row and then
        // breaks.
        ArrayList rewardList = XmlModel.GetAll("XmlInvideReward");
        UIListContent ucRewardList = UnityHelper.Get<UIListContent>(transform, "EnterView/background/rewardBackground/rewardView/listcontent");
        ucRewardList.ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");
        ucRewardList.eventHandler = ShowItemDesc;
        foreach (XmlInvideReward reward in rewardList)
        {
            ListCollection list = new ListCollection();
            // A reward string holds entries separated by '|', and each entry becomes one list item
            // that ShowItemDesc parses on click.
            string[] rewards = reward.reward.Split('|');
            foreach (string str in rewards)
            {
                list.Add(str);
            }
            ucRewardList.DataProvider = list;
            ucRewardList.InvalidAnimateNow();
            break;
        }
    }

    private void ShowItemDesc(string type, object data)
    {
        // Each item has the form "a,b,c": "3,1001,5" gives bid 3, ctype "3", id 1001 and num 5.
        // Fewer than three fields, or a non-numeric field, makes this line throw.
        string[] msg = (data as string).Split(',');
        ItemDescPopup.Show(new CommonRewardValue { bid = int.Parse(msg[0]), id = int.Parse(msg[1]), ctype = msg[0], num = int.Parse(msg[2]) }, null, 1);
    }

    public void OnReturnCode(string code)
    {
        AudioManager.PlayButtonSound();
        mModel.RequestOpenEnterView(code);
    }

    /// <summary>
    /// mNickName is set only by the invited branch of DisplayEnterCodeView, so before that branch
    /// runs the mail view is opened with null.
    /// </summary>
    public void OnSendEMail()
    {
        MailModel mModel = ModelManager.GetModel<MailModel>();
        mModel.OpenView(true, mNickName);
    }
}
