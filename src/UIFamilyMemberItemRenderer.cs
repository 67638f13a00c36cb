/*
 * Renders one family member row and turns clicks into eventHandler events that carry the member
 * value. CommitData fills in the avatar, name, level, post and online status, and stripes the
 * background by index. On the current user's own row it shows a self marker, plus an out button
 * unless that user's family_place is 1.
 */
using UnityEngine;

public class UIFamilyMemberItemRenderer : UIItemRenderer
{
    private UISprite back;

    private UISprite head;

    private UILabel mLblName;

    private UILabel level;

    private UILabel post;

    private UILabel status;

    private UISprite self;

    private UIButton mBtnOut;

    private UILabel mLblOut;

    protected override void Start()
    {
        this.back = UnityHelper.GetSprite(base.transform, "BackGround");
        this.head = UnityHelper.GetSprite(base.transform, "Head");
        this.mLblName = UnityHelper.GetLabel(base.transform, "Name");
        this.level = UnityHelper.GetLabel(base.transform, "Level");
        this.post = UnityHelper.GetLabel(base.transform, "Post");
        this.status = UnityHelper.GetLabel(base.transform, "Status");
        this.self = UnityHelper.GetSprite(base.transform, "Self");
        this.mBtnOut = UnityHelper.GetButton(base.transform, "Btn_out");
        this.mLblOut = UnityHelper.GetLabel(base.transform, "Btn_out/Label");
        this.mLblOut.text = XmlModel.GetLanguage("family_getOut");
        EventDelegate.Add(this.mBtnOut.onClick, new EventDelegate.Callback(this.OnClickOut));
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItem);
        base.Start();
    }

    private void OnClickOut()
    {
        // This can only be reached from the user's own row, because CommitData hides the button on
        // every other row.
        base.eventHandler.Invoke("clickOut", (this.mData as FamilyMemberInfoData).value);
    }

    private void OnClickItem(GameObject go)
    {
        // Clicking your own row raises no event.
        if ((this.mData as FamilyMemberInfoData).value.User_id == GlobalModel.GetUser().id)
        {
            return;
        }
        base.eventHandler.Invoke("clickMember", (this.mData as FamilyMemberInfoData).value);
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindFMID = mData as FamilyMemberInfoData;
            this.head.spriteName = "h" + bindFMID.value.AvatarID;
            this.mLblName.text = bindFMID.value.Nickname;
            this.level.text = "Lv." + bindFMID.value.Level;
            // Family_place values other than 1 to 3 leave the post text unchanged.
            switch (bindFMID.value.Family_place)
            {
                case 1:
                    this.post.text = XmlModel.GetLanguage("family_post1");
                    break;
                case 2:
                    this.post.text = XmlModel.GetLanguage("family_post2");
                    break;
                case 3:
                    this.post.text = XmlModel.GetLanguage("family_post3");
                    break;
            }
            // The status text comes from the XmlFamilyOnline entry keyed by Login_status. The
            // value "1" is drawn green and every other value red.
            XmlFamilyOnline xmlFamilyOnline = XmlModel.Get<XmlFamilyOnline>(bindFMID.value.Login_status);
            if (bindFMID.value.Login_status == "1")
            {
                this.status.text = ColorConfig.FormatText(xmlFamilyOnline.online_explain, "[00ff00]");
            }
            else
            {
                this.status.text = ColorConfig.FormatText(xmlFamilyOnline.online_explain, "[ff0000]");
            }
            if (bindFMID.index % 2 == 0)
            {
                this.back.gameObject.SetActive(false);
            }
            else
            {
                this.back.gameObject.SetActive(true);
            }
            if (bindFMID.value.User_id == GlobalModel.GetUser().id)
            {
                this.self.gameObject.SetActive(true);
                // On the own row, the out button is hidden when the user's family_place is 1 and
                // shown otherwise.
                if (GlobalModel.GetUser().family_place == 1)
                {
                    this.mBtnOut.gameObject.SetActive(false);
                }
                else
                {
                    this.mBtnOut.gameObject.SetActive(true);
                }
            }
            else
            {
                this.self.gameObject.SetActive(false);
                this.mBtnOut.gameObject.SetActive(false);
            }
        }
    }
}
