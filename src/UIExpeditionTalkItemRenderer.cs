/*
 * Shows one expedition dialogue line from a string array, where element 1 is the speaker and
 * element 3 is the text. A speaker of "player" gets a fixed texture and the user's nickname. Any
 * other speaker gets a second fixed texture and its own name. The tip label is always read from
 * the language XML.
 */
using UnityEngine;

public class UIExpeditionTalkItemRenderer : UIItemRenderer
{
    private UITexture head;  //说话人头像
    private UILabel mLblName;    //说话人姓名
    private UILabel talk;   //说话内容
    private UILabel tips;   //提示下一关用时

    protected override void Start()
    {
        head = UnityHelper.Get<UITexture>(transform, "Head");
        mLblName = UnityHelper.GetLabel(transform, "TalkPanel/Lbl_name");
        talk = UnityHelper.GetLabel(transform, "TalkPanel/Lbl_talk");
        tips = UnityHelper.GetLabel(transform, "TalkPanel/Lbl_tips");
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            // Only elements 1 and 3 are read, so the array needs at least four entries.
            string[] data = mData as string[];
            //人物头像
            if (data[1] == "player")
            {
                head.mainTexture = AssetManager.Load<Texture>("Sprite/Hero/b" + 11000003);//玩家
                mLblName.text = GlobalModel.GetUser().nickname + "：";
            }
            else
            {
                head.mainTexture = AssetManager.Load<Texture>("Sprite/Hero/b" + 11000004);//npc
                // The speaker string is shown as it is, with a colon added after it.
                mLblName.text = data[1] + "：";
            }
            talk.text = data[3];
            tips.text = XmlModel.Get<XmlLanguage>("expedition_talktips").value;
        }
    }
}
