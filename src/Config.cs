/****************************************
 *  配置文件.
 * 
 ***************************************/

using System;
using UnityEngine;

/// <summary>
/// Static settings shared across the game. The non-const fields start at these defaults and can be
/// reassigned at run time; RealWidth and RealHeight are read by UISizeAdjustor to size widgets.
/// </summary>
public class Config
{
	public const int DesignWidth = 1280;
	public const int DesignHeight = 720;
	public static float RealWidth = 1280;
	public static float RealHeight = 720;
	public static float GameScale = 1f;
	/// <summary>
	/// Height over width of the design size: 720 / 1280 = 0.5625.
	/// </summary>
	public static float Aspect = (float)DesignHeight / (float)DesignWidth;
	public static string AppID = string.Empty;
	public static string Version = string.Empty;
	public static string Platform = string.Empty;
	public static string Channel = string.Empty;
	public static string Host = String.Empty;
	public static string AssetPath = String.Empty;
	public static string Language = "en";
	public static int MapSize = 12;
	public static int Timeout = 30;
	public static bool IsShowVip = true;
	public static bool IsCheck = false;
	public static bool IsDebug = false;
	public static bool IsLog = false;
	public static bool IsLogined = false;
	public const int NotificationHeight = 50;
	public const int NavigationHeight = 120;
	public static int BattleTime = 20;

	public static int hotVersion = 0;
	public static PlatformTarget Target;
	public static int AssetVersion = 0;
	public static int DownloadSize = 0;
}

/// <summary>
/// Depth values for layering. A higher depth draws above a lower one, so Alert at 888 sits over
/// Battle at 200 and Popup at 50.
/// </summary>
public class DepthConfig
{
	public const int Alert = 888;
	public const int Popup = 50;
	public const int Battle = 200;
	public const int BattleEffect = 220;
	public const int TeamBattle = 110;
	public const int Window = 8;
	/// <summary>
	/// Selected tabs use 11 and unselected ones 9, so both sit above the Window depth of 8 and a
	/// selected tab sits above its unselected siblings.
	/// </summary>
	public const int TabSelect = 11;
	public const int TabUnSelect = 9;
}

public class FontConfig
{
	public const string FONT_MSYH = "msyh";
	public const string FONT_PY = "py";
}
