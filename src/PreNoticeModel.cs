/*
 * Posts the same four config values (app, version, platform, channel) to two login-message
 * endpoints. Each reply is split on '*', and the pieces are assigned in order to a fixed list of
 * field names in an ASObject. That object is sent to observers as "OpenOMM" for the maintenance
 * check or "OpenFront" for the front message. A reply of "error" is dropped by both callbacks, and
 * only the maintenance check also drops replies that start with "FAIL".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PreNoticeModel : Model
{
	public void RequestOMM()
	{
		string url = "http://"+Config.Host + "/api/loginmsg/getLoginMessage.php";
		IDictionary<string,string> dic = new Dictionary<string,string>();
		dic.Add("appid", Config.AppID);
		dic.Add("versionid", Config.Version);
		dic.Add("platform_id", Config.Platform);
		dic.Add("channel_id", Config.Channel);
		
		Logger.Log ("检查维护: " + url + "\n" + Config.AppID + "," + Config.Version + "," + Config.Platform + "," + Config.Channel);
		
		HttpHelper.CreatePostHttpResponse(url, dic, OMMCallback, 10000);
	}
	
	private void OMMCallback(object arg)
	{
		string respons = arg.ToString();
		// A reply of exactly "error" (HttpHelper's failure), or one starting with "FAIL", is dropped,
		// and no observer is notified.
		if((respons != "error")&&(!respons.StartsWith("FAIL", StringComparison.Ordinal)))
		{
			Logger.Log ("维护返回:" + respons);
			string[] sArray = respons.Split('*');
			string[] names = new string[]{"stop_server","is_update_flag","is_update_url","is_force_update_flag",
				"cur_version_id","abstract","area","time_str","content","reward_str","channel_id","is_update_sdk","real_download_url","is_show_close"};
			// Only as many names as there are pieces get keys. For example, "0*1" sets only
			// stop_server and is_update_flag.
			int iLen = Mathf.Min(names.Length,sArray.Length);
			ASObject obj = new ASObject();
			for(int i = 0;i < iLen;i++)
			{
				if(i < sArray.Length) {
					obj[names[i]] = sArray[i];
				} else {
					obj[names[i]] = string.Empty;
				}
			}
			NotifyAnObserver("OpenOMM",obj);
		}
	}
	
	public void RequestFront()
	{
		string url = "http://"+Config.Host + "/api/loginmsg/getFrontMessage.php";
		IDictionary<string,string> dic = new Dictionary<string,string>();
		dic.Add("appid", Config.AppID);
		dic.Add("versionid", Config.Version);
		dic.Add("platform_id", Config.Platform);
		dic.Add("channel_id", Config.Channel);
		
		Logger.Log ("检查更新: " + url + "\n" + Config.AppID + "," + Config.Version + "," + Config.Platform + "," + Config.Channel);
		
		HttpHelper.CreatePostHttpResponse(url, dic, FrontCallback, 10000);
	}
	
	private void FrontCallback(object arg)
	{
		string respons = arg.ToString();
		// Unlike OMMCallback, this does not filter replies that start with "FAIL".
		if(respons != "error")
		{
			Logger.Log ("更新返回:" + respons);
			string[] sArray = respons.Split('*');
			string[] names = new string[]{"stop_server","is_update_flag","is_update_url","is_force_update_flag",
				"cur_version_id","abstract","area","time_str","content","reward_str","channel_id","is_update_sdk","real_download_url","is_show_close"};
			ASObject obj = new ASObject();
			// All fourteen names always get a key, and missing pieces become empty strings. So
			// "0*1" leaves the other twelve empty.
			for(int i = 0;i < names.Length;i++)
			{
				if(sArray.Length > i) {
					obj[names[i]] = sArray[i];
				} else {
					obj[names[i]] = string.Empty;
				}
			}
			NotifyAnObserver("OpenFront",obj);
		}
	}
}
