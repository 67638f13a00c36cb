/*
 * Serves as the base view for a city building. Start finds the child labels and sprite, makes sure
 * a UIButtonColor exists and hooks the click. Setting xml stores the config row and calls
 * InvalidNow. SetTweenColor switches a grey pulsing highlight on and off, and GetBuildSprite picks
 * a sprite name from level thresholds.
 */
using UnityEngine;
public class  UIBuild : UIScriptBehaviour 
{
	protected GameObject mInfo;
	protected UILabel mLbName;
	protected UILabel mLbLevel;
	protected UISprite mBuild;
	protected TweenColor mTweenColor;
	protected UIButtonColor mButtonColor;
	public object data { get { return mData; } }
	
	protected XmlBuild mXml;
	
	protected override void Start() 
	{
		mInfo = UnityHelper.GetObject(transform, "Info");
		mLbName = UnityHelper.GetLabel(mInfo.transform, "lbName");
		mLbLevel = UnityHelper.GetLabel(mInfo.transform, "lbLevel");
		mBuild = UnityHelper.GetSprite(transform, "Sprite");
		
		mButtonColor = GetComponent<UIButtonColor>();
		if (mButtonColor == null)
		{
			mButtonColor = gameObject.AddComponent<UIButtonColor>();
		}
		
		UIEventListener.Get(gameObject).onClick = OnClickBuild;
		base.Start();
	}
	
	public XmlBuild xml
	{
		set
		{
			mXml = value;
			InvalidNow();
		}
		get
		{
			return mXml;
		}
	}
	
	protected virtual void OnClickBuild(GameObject go)
	{
		AudioManager.PlayButtonSound();
	}
	
	public void SetTweenColor(bool visable)
	{
		// UIButtonColor is disabled while the pulse runs and enabled again when it stops.
		mButtonColor.enabled = !visable;
		if (visable)
		{
			// The sprite pulses toward mid-grey over 0.7 seconds, back and forth.
			mTweenColor = TweenColor.Begin(mBuild.gameObject, 0.7f, new Color(0.5f, 0.5f, 0.5f));
			mTweenColor.method = UITweener.Method.EaseInOut;
			mTweenColor.style = UITweener.Style.PingPong;
		}
		else
		{
			// The tween may never have been started; mTweenColor is only assigned in
			// the visible branch.
			if (mTweenColor != null)
				mTweenColor.enabled = visable;
			mBuild.color = Color.white;
		}
	}
	
	protected string GetBuildSprite( string skin , int level  )
	{
		//"0|town_little,5|town_middle,8|town_large"
		string sprite = "building";
		
		if( skin != string.Empty )
		{
			string[] heads = skin.Split( ',' );
			
			for( int i = 0 ; i < heads.Length ; i ++ )
			{
				if( heads[i] == string.Empty )
					continue;

				string[] groups = heads[i].Split ( '|' );
					
				// Thresholds must be ascending. With the sample skin and level 6: 6 ≥ 0 picks
				// town_little, 6 ≥ 5 picks town_middle, and 6 < 8 stops, giving "town_middle".
				// Level -1 keeps "building", and a threshold that is not an integer makes
				// int.Parse throw.
				if( level < int.Parse( groups[0] ) )
					break;
					
				sprite = groups[1];
			}
		}
		
		return sprite;
	}
}
