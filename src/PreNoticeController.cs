/*
 * Controls a notice panel that starts hidden. When Config.IsCheck is set, it asks PreNoticeModel
 * for maintenance info and handles the "OpenOMM" reply. Otherwise it shows the version log at
 * once. Confirm either asks again or closes the panel and raises "DownLoad" on the model. Texts
 * come from XmlVersion entries keyed by language.
 */
using UnityEngine;

public class PreNoticeController : Controller
{	
	private UILabel mLbTitle;
	private UILabel mLbInfo;
	private UIButton mBtnConfirm;
	private string mUpdateURL;
	
	private PreNoticeModel mModel;
	private ASObject mData;
	
	private string mStrInfo;
	
	protected override void Start()
	{
		transform.gameObject.SetActive(false);
		
		mLbTitle = UnityHelper.GetLabel(transform,"Title/Label");
		mLbInfo = UnityHelper.GetLabel(transform,"ScrollView/Label");
		UIEventListener.Get(mLbInfo.gameObject).onClick = OnClickUrl;
		mBtnConfirm = UnityHelper.GetButton(transform,"btnConfirm");
		UnityHelper.GetLabel(mBtnConfirm.transform,"Label").text = GetLabelText("confirm");
		EventDelegate.Add(mBtnConfirm.onClick,OnConfirm);
		
		mModel = ModelManager.GetModel<PreNoticeModel>();
		mModel.AddObserver("OpenOMM",OnOpenOMM);
		
		if(Config.IsCheck) {
			mModel.RequestOMM();
		} else {
			CheckVersion();
		}
	}
	
	protected override void OnDestroy()
	{
		if(mModel != null)
		{
			mModel.RemoveObserver("OpenOMM",OnOpenOMM);
		}
		base.OnDestroy();
	}
	
	private void OnClickUrl(GameObject go)
	{
		string url = mLbInfo.GetUrlAtPosition (UICamera.lastWorldPosition);
		if (url != null) {
			if (url.IndexOf ("http://") > -1) {
				Application.OpenURL (url);
			}
		}
	}
	
	private void OnOpenOMM(object data)
	{
		mData = data as ASObject;
		// A stop_server of 0 closes the panel. Any other value shows it, and only 1 also sets the
		// "stop" title.
		if(int.Parse(mData["stop_server"] as string) == 0)
		{
			PopupManager.RemovePopup(gameObject, true);
		}
		else
		{
			transform.gameObject.SetActive(true);
			if(int.Parse(mData["stop_server"] as string) == 1)
			{
				mLbTitle.text = GetLabelText("stop");
			}
			// Turns the literal backslash-n pairs in the table text into real line breaks.
			mLbInfo.text = XmlModel.Get<XmlVersion>(Config.Language+"_log").desc.Replace("\\n","\n");
		}
	}
	
	private void CheckVersion()
	{
		transform.gameObject.SetActive (true);
		mLbTitle.text = GetLabelText("version");
		mLbInfo.text = XmlModel.Get<XmlVersion>(Config.Language+"_log").desc.Replace("\\n","\n");
	}
	
	private void OnConfirm()
	{
		if(Config.IsCheck) {
			mModel.RequestOMM();
		} else {
			PopupManager.RemovePopup(gameObject, true);
			mModel.NotifyAnObserver("DownLoad",null);
		}
	}
	
	private string GetLabelText(string key)
	{
		// Looks up the language code plus "_" plus key, for example "en_confirm". A missing entry
		// gives an empty string.
		XmlVersion xml = XmlModel.Get<XmlVersion>(Config.Language+"_"+key);
		if(xml != null)
		{
			return xml.desc;
		}
		return string.Empty;
	}
}
