/*
 * Renders one temple event log line, choosing one of four localized templates. The choice depends
 * on the event Type and on whether the current user's family is the source family. Type 1 messages
 * name only the other family. Any other Type names two users and a number, and the two user names
 * are passed in opposite order in its two templates.
 */
using System;
using UnityEngine;

public class UIFamilyTempleMessageItemRenderer : UIItemRenderer
{
    private UILabel mLblDesc;

    private UISprite mSprBack;

    protected override void Start()
    {
        this.mLblDesc = UnityHelper.GetLabel(base.transform, "Label");
        this.mSprBack = UnityHelper.GetSprite(base.transform, "Back");
        base.Start();
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindEventLogData = mData as TempleEventLogData;
            if (bindEventLogData.value.Type == 1)
            {
                if (bindEventLogData.value.From_family_id == GlobalModel.GetUser().family_id)
                {
                    // Replace turns literal backslash-n sequences into real line breaks. Only the
                    // Type 1 messages do this.
                    this.mLblDesc.text = string.Format(XmlModel.GetLanguage("family_templeMessage1"), bindEventLogData.value.To_family_name).Replace("\\n", "\n");
                }
                else
                {
                    this.mLblDesc.text = string.Format(XmlModel.GetLanguage("family_templeMessage2"), bindEventLogData.value.From_family_name).Replace("\\n", "\n");
                }
            }
            else if (bindEventLogData.value.From_family_id == GlobalModel.GetUser().family_id)
            {
                this.mLblDesc.text = string.Format(XmlModel.GetLanguage("family_templeMessage4"), bindEventLogData.value.From_user_name, bindEventLogData.value.To_user_name, bindEventLogData.value.Num);
            }
            else
            {
                this.mLblDesc.text = string.Format(XmlModel.GetLanguage("family_templeMessage3"), bindEventLogData.value.To_user_name, bindEventLogData.value.From_user_name, bindEventLogData.value.Num);
            }
            if (bindEventLogData.index % 2 == 0)
            {
                this.mSprBack.gameObject.SetActive(false);
            }
            else
            {
                this.mSprBack.gameObject.SetActive(true);
            }
        }
    }
}
