/*
 * Renders one city battle report member row at a fixed height of 50. Members flagged isFail are
 * greyed out, and playTween can fade the row out.
 */
using UnityEngine;

public class UIFamilyCityReportMemberItemRenderer : UIActualSizeItemRenderer
{
	private UILabel mLblLevel;
	private UILabel mLblName;

	protected override void Start()
	{
		this.mActualHeight = 50;
		this.mLblLevel = UnityHelper.GetLabel(this.transform, "Level");
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			if (!this.mIsStart)
			{
				this.Start();
			}
			FamilyBattleCityReportMemberData familyBattleCityReportMemberData = this.mData as FamilyBattleCityReportMemberData;
			// Failed members use grey and others use white, applied to both name and level.
			if (familyBattleCityReportMemberData.isFail)
			{
				this.mLblName.text = "[808080]" + familyBattleCityReportMemberData.Value.Nickname + "[-]";
				this.mLblLevel.text = "[808080]" + familyBattleCityReportMemberData.Value.Level + "[-]";
			}
			else
			{
				this.mLblName.text = "[ffffff]" + familyBattleCityReportMemberData.Value.Nickname + "[-]";
				this.mLblLevel.text = "[ffffff]" + familyBattleCityReportMemberData.Value.Level + "[-]";
			}
		}
	}

	public void playTween()
	{
		// Fades alpha to 0.2 over one second. The callback is added as one-shot, so it then sends
		// finishTweenAlpha with the row data once.
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, 1f, 0.2f);
		EventDelegate.Add(tweenAlpha.onFinished, delegate
		{
			this.eventHandler("finishTweenAlpha", new object[]
			{
				this.mData
			});
		}, true);
	}
}
