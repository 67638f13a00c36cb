/*
 * Offers static entry points to the one live city controller, which Awake stores in mInstance.
 * Each static call does nothing, or returns false or null, while no instance exists. Navigation
 * buttons are found by GameObject name in mNavigations. Badge "flags" are prefab instances kept in
 * a static dictionary keyed by their parent Transform, so each parent has at most one flag.
 * Toggle, refresh, module-opening and destroy requests are passed by method name to the base
 * class's CallMethod.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityController : Controller 
{
	public GameObject[] mNavigations;

	private static CityController mInstance = null;

	/// <summary>
	/// 刷新按钮
	/// </summary>
	public static void RefreshToggle()
	{
		if( mInstance != null )
		{
			mInstance.RefreshButton();
		}
	}

	/// <summary> 
	/// 隐藏/显示 城镇切换
	/// </summary>
	public static void HideToggle()
	{
		if( mInstance != null )
		{
			mInstance.HideCityToggle();
		}
	}

	public static void ShowToggle()
	{
		if( mInstance != null )
		{
			mInstance.ShowCityToggle();
		}
	}

	/// <summary>
	/// The arguments are reordered for the instance method, which takes offsets before num. This
	/// overload's offsetY default of 30 always overrides the instance default of 35.
	/// </summary>
	public static void AddFlag( string module , int num = 0 , float offsetX = 30f , float offsetY = 30f, bool isBig = false )
	{
		if( mInstance != null )
		{
			mInstance.AddFlagAtNavigation( module , offsetX , offsetY , num , isBig );
		}
	}

	public static void RemoveFlag( string module )
	{
		if( mInstance != null )
		{
			mInstance.RemoveNavigationFlag( module );
		}
	}

	public static bool HasFlag( string module )
	{
		if( mInstance == null )
			return false;

		return mInstance.HasNavigationFlag( module );
	}

	/// <summary>
	/// The dictionary is static, so entries outlive any single controller instance. A flag is
	/// recorded only after it has been created successfully.
	/// </summary>
	private static Dictionary< Transform , GameObject > mFlags = new Dictionary<Transform, GameObject>();

	public static void AddFlag( Transform parent , float offsetX , float offsetY , int num = 0 , bool isBig = false )
	{
		// When a flag already exists, only its label changes, and offsets and isBig are ignored.
		// For example, AddFlag(t,30,30,3) followed by AddFlag(t,30,30,0,true) keeps the small flag
		// and clears its text.
		if( HasFlag( parent ) )
		{
			UILabel label = UnityHelper.GetLabel( mFlags[ parent ] , "Label" );

			if( label != null ) 
			{
				label.text = num > 0? num.ToString( ) : string.Empty;
			}
			return;
		}

		GameObject prefab = AssetManager.LoadAtControls(isBig? "FlagBig" : "FlagSmall"  );
		// If the prefab fails to load, nothing is recorded, so HasFlag stays false and a later
		// call tries again.
		if( prefab  == null )
			return ;

		GameObject flag = GameObject.Instantiate( prefab ) as GameObject;

		flag.transform.parent = parent;

		flag.transform.localScale = Vector3.one;

		flag.transform.localPosition = new Vector3( offsetX , offsetY );

		// With num 0, a new flag keeps whatever text its prefab label already has.
		if( num > 0 )
		{
			UnityHelper.GetLabel( flag , "Label" ).text = num.ToString( );
		}

		mFlags.Add( parent , flag );
	}

	public static void RemoveFlag( Transform parent )
	{
		if( HasFlag( parent ) )
		{
			GameObject.Destroy( mFlags[parent] );

			mFlags.Remove( parent );
		}
	}

	public static bool HasFlag( Transform parent )
	{
		return mFlags.ContainsKey( parent );
	}

	public static GameObject GetNavigation( string module  )
	{
		if( mInstance != null )
		{
			return mInstance.GetNavigationByName( module );
		}
		return null;
	}

	public static void ClickNavigation( string module )
	{
		GameObject go = GetNavigation( module );

		if( go != null )
		{
			// Simulates a click by sending "OnClick" to the navigation object through
			// UICamera.Notify. An unknown module name does nothing.
			UICamera.Notify( go , "OnClick" , null  );
		}
	}

	/// <summary>
	/// 打开模块
	/// </summary>
	/// <param name="name">模块名</param>
	public static void OpenModule( string name )
	{
		if( mInstance != null ) 
		{
			mInstance.OpenModuleByName( name );
		}
	}
	
	protected void Awake() 
	{
		// The scene load is only requested here, so the rest of Awake still runs and still
		// registers this instance.
		if( !Config.IsLogined ) 
		{
			Application.LoadLevel( "Main");
		}

		mIsCorss = false;

		NotificationHelper.CleanNotification( );

		mInstance = this;
	}
	
	public GameObject GetNavigationByName( string name )
	{
		// This is a linear search by GameObject name. The first match wins, and null is returned
		// when nothing matches.
		for( int i = 0 ; i < mNavigations.Length ; i ++ )
		{
			if( mNavigations[i].name == name )
			{
				return mNavigations[i];
			}
		}
		return null;
	}
	public void AddFlagAtNavigation( string module , float offsetX = 30f , float offsetY = 35f , int num = 0  , bool isBig = false )
	{
		GameObject go = GetNavigationByName( module );

		if( go != null )
		{
			AddFlag( go.transform , offsetX , offsetY , num , isBig );
		}
	}

	public void RemoveNavigationFlag( string module )
	{
		GameObject go = GetNavigationByName( module );

		if( go != null )
		{
			RemoveFlag( go.transform );
		}
	}

	public bool HasNavigationFlag( string module )
	{
		GameObject go = GetNavigationByName( module );

		if( go == null )
			return  false;

		return HasFlag( go.transform );
	}

	public void HideCityToggle()
	{
		CallMethod( "HideCityToggle" , null );
	}

	public void ShowCityToggle()
	{
		CallMethod( "ShowCityToggle" , null );
	}

	public void RefreshButton()
	{
		CallMethod( "RefreshButton" , null );
	}

	public void OpenModuleByName( string name )
	{
		CallMethod( "OpenModuleByName" , name );
	}
	
	protected override void OnDestroy() 
	{
		CallMethod( "OnDestroy" , null );
	}
}
