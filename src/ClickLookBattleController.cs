/*
 * Handles a click on a link in this object's label. When the mail model holds a battle key and a
 * current mail, the click opens that battle's report instead of the link: a letter repeat_type of
 * 1 gives the single report, any other value the team report. Otherwise the link opens through
 * Application.OpenURL.
 */
using UnityEngine;

public class ClickLookBattleController : Script 
{
	private MailModel mMailModel;
	
	protected override void Start()
	{
		mMailModel = ModelManager.GetModel<MailModel>();
	}

	private void OnClick()
	{ 
		UILabel label = GetComponent<UILabel>();
		if(label != null)
		{
		    // Looks up the link under the last touch position; a click that misses every link does
		    // nothing.
		    string url = label.GetUrlAtPosition(UICamera.lastWorldPosition);            
			if (!string.IsNullOrEmpty(url))
			{
				if (mMailModel.battleKey != string.Empty && mMailModel.curValue != null)
				{
					XmlLetter letter = XmlModel.Get<XmlLetter>(mMailModel.curValue.emailValue.tid);
					if(letter.repeat_type == 1)
					{
						BattleController.ShowReport(mMailModel.battleKey, true);
					}
					else 
					{
						BattleController.ShowTeamReport(mMailModel.battleKey);
					}
				}
				else 
				{
				    Application.OpenURL(url);
				}
				
			}
		}
	}
}
