/*
 * Fills one sent-mail entry with the recipient, send time, title and content from an EmailValue.
 */
using UnityEngine;

public class UIMailReviewItemRenderer : UIItemRenderer
{
	UILabel mLblTitle;
	UILabel mLblName;
	UILabel mLblTime;
	UILabel mLblDesc;
	
	protected override void Start()
	{
		mLblName = UnityHelper.GetLabel(transform, "nameBg/text");
		mLblTime = UnityHelper.GetLabel(transform, "timeBg/text");
		mLblTitle = UnityHelper.GetLabel(transform, "titleBg/text");
		mLblDesc = UnityHelper.GetLabel(transform, "decsBg/Desc/Label");
		
		base.Start();
	}
	
	protected override void CommitData()
	{
		
		if (mData != null)
		{
			EmailValue emailvalue = mData as EmailValue;
			mLblName.text = emailvalue.to_user;
			long tempDtateSpace = TimeHelper.serverTime - emailvalue.time;
			mLblTime.text = TimeHelper.GetStringToChinese((int)tempDtateSpace);
            XmlLetterDay xml = XmlModel.Get<XmlLetterDay>(TimeHelper.GetTime((long)emailvalue.time).Day);
            // The time reads as month name, day name and hour : minute. Month 3 uses mailData[2],
            // and the day of the month picks the XmlLetterDay entry. A time of 9:05 becomes "9 :
            // 05": the minute is padded to two digits and the hour is not.
            mLblTime.text = MailController.mailData[TimeHelper.GetTime((long)emailvalue.time).Month - 1] + " " + xml.name + " " + TimeHelper.GetTime((long)emailvalue.time).Hour + " : " + (TimeHelper.GetTime((long)emailvalue.time).Minute < 10 ? "0" + TimeHelper.GetTime((long)emailvalue.time).Minute : TimeHelper.GetTime((long)emailvalue.time).Minute.ToString());
            
			mLblTitle.text = emailvalue.title;
			mLblDesc.text = emailvalue.content;
		}
	} 
}
