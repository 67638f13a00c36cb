/*
 * Renders one city battle report row whose layout depends on WinSide. Values 1 and 2 show an
 * attacker-versus-defender duel, while 3 and 4 show a single localized line naming the attacker.
 * The row height is fixed through mActualHeight. Clicks are forwarded as clickItem only when
 * WinSide is 2 or below.
 */
using UnityEngine;

public class UIFamilyCityReportItemRenderer : UIActualSizeItemRenderer
{
	private GameObject goReport;
	private UILabel mLblAK;
	private UILabel mLblAKLevel;
	private UILabel mLblDF;
	private UILabel mLblDFLevel;
	private UISprite mSprWin;
	private UISprite mSprBack;
	private UISprite mSprHeadAk;
	private UISprite mSprHeadDf;
	private UILabel mLblEnd;

	protected override void Start()
	{
		// Set before base.Start so the height is already in place while the base runs.
		this.mActualHeight = 75;
		this.goReport = UnityHelper.GetObject(this.transform, "Report");
		this.mLblAK = UnityHelper.GetLabel(this.transform, "Report/AK");
		this.mLblAKLevel = UnityHelper.GetLabel(this.transform, "Report/AKLevel");
		this.mLblDF = UnityHelper.GetLabel(this.transform, "Report/DF");
		this.mLblDFLevel = UnityHelper.GetLabel(this.transform, "Report/DFLevel");
		this.mSprWin = UnityHelper.GetSprite(this.transform, "Report/Win");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		this.mSprHeadAk = UnityHelper.GetSprite(this.transform, "Report/AKHead");
		this.mSprHeadDf = UnityHelper.GetSprite(this.transform, "Report/DFHead");
		this.mLblEnd = UnityHelper.GetLabel(this.transform, "End");
		UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.CheckBattle);
		base.Start();
	}

	private void CheckBattle(GameObject go)
	{
		if (this.mData != null)
		{
			BattleCityReportInfoBaseValue battleCityReportInfoBaseValue = this.mData as BattleCityReportInfoBaseValue;
			// Rows with WinSide above 2 ignore clicks, while 1, 2 and any lower value are
			// forwarded.
			if (battleCityReportInfoBaseValue.WinSide > 2)
			{
				return;
			}
			this.eventHandler("clickItem", new object[]
			{
				this.mData
			});
		}
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			// CommitData may arrive before Start has run. In that case it starts the renderer
			// itself so the references used below are assigned.
			if (!this.mIsStart)
			{
				this.Start();
			}
			// Every part is hidden first so a row committed again keeps nothing from its previous
			// entry. A WinSide outside 1 to 4 leaves the row blank.
			this.goReport.SetActive(false);
			this.mLblEnd.gameObject.SetActive(false);
			this.mSprBack.gameObject.SetActive(false);
			BattleCityReportInfoBaseValue battleCityReportInfoBaseValue = this.mData as BattleCityReportInfoBaseValue;
			switch (battleCityReportInfoBaseValue.WinSide)
			{
			case 1:
				this.goReport.SetActive(true);
				this.mSprBack.gameObject.SetActive(true);
				this.mLblAK.text = battleCityReportInfoBaseValue.AkNickname;
				this.mLblAKLevel.text = "Lv." + battleCityReportInfoBaseValue.AkLevel;
				this.mLblDF.text = battleCityReportInfoBaseValue.DfNickname;
				this.mLblDFLevel.text = "Lv." + battleCityReportInfoBaseValue.DfLevel;
				// Side 1 mirrors the background and places it and the Win sprite toward the left
				// (x 190 and 55). Side 2 keeps the unmirrored backdrop on the right (x 309 and
				// 480).
				this.mSprBack.transform.localScale = new Vector3(-1f, 1f);
				this.mSprBack.transform.localPosition = new Vector3(190f, -35f);
				this.mSprWin.transform.localPosition = new Vector3(55f, -10f);
				this.mSprHeadAk.spriteName = "h" + battleCityReportInfoBaseValue.AkAvatarID;
				this.mSprHeadDf.spriteName = "h" + battleCityReportInfoBaseValue.DfAvatarID;
				break;
			case 2:
				this.goReport.SetActive(true);
				this.mSprBack.gameObject.SetActive(true);
				this.mLblAK.text = battleCityReportInfoBaseValue.AkNickname;
				this.mLblAKLevel.text = "Lv." + battleCityReportInfoBaseValue.AkLevel;
				this.mLblDF.text = battleCityReportInfoBaseValue.DfNickname;
				this.mLblDFLevel.text = "Lv." + battleCityReportInfoBaseValue.DfLevel;
				this.mSprBack.transform.localScale = new Vector3(1f, 1f);
				this.mSprBack.transform.localPosition = new Vector3(309f, -35f);
				this.mSprWin.transform.localPosition = new Vector3(480f, -10f);
				this.mSprHeadAk.spriteName = "h" + battleCityReportInfoBaseValue.AkAvatarID.ToString();
				this.mSprHeadDf.spriteName = "h" + battleCityReportInfoBaseValue.DfAvatarID.ToString();
				break;
			case 3:
				this.mLblEnd.gameObject.SetActive(true);
				// Results 3 and 4 differ only in their localized template, and AkNickname fills
				// its {0} slot.
				this.mLblEnd.text = string.Format(XmlModel.GetLanguage("family_cityReportWinnerReport1"), battleCityReportInfoBaseValue.AkNickname);
				break;
			case 4:
				this.mLblEnd.gameObject.SetActive(true);
				this.mLblEnd.text = string.Format(XmlModel.GetLanguage("family_cityReportWinnerReport2"), battleCityReportInfoBaseValue.AkNickname);
				break;
			}
		}
	}
}
