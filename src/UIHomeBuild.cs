/*
 * Home map building widget. CommitData uses the id range and open_point to decide whether the info
 * shows, picks the sprite by level and plays an effect when the server level rises. For farm and
 * residence ids it also starts a timer that adds output toward a cap. A click either shows a lock
 * message, opens BuildMenuPopup or, while the output flag shows, collects. OnCollection then shows
 * the gain and flies coins to the resource counters.
 */
using UnityEngine;

public class UIHomeBuild : UIBuild
{
	private UISprite mFlag;
	private UIAnimation mEffect;

	private float mMaxNum;
	private float mCurNum;
	private float mRate;
	private bool mIsShowFlag;

	private int mLastLevel = -1;
	private UserController mUserView;
	private CityModel mCityModel;
	private GlobalModel mGlobalModel;
	public float curNum
    {
		get { return mCurNum; }
    }

	protected override void Start()
	{
		mCityModel = ModelManager.GetModel<CityModel>();
		mGlobalModel = ModelManager.GetModel<GlobalModel>();
        mFlag = UnityHelper.GetSprite(transform, "flag/Sprite");
		mEffect = UnityHelper.Get<UIAnimation>(transform, "Effect");
		mEffect.gameObject.SetActive(false);
		mCityModel.AddObserver("CollectionProc", OnCollection);
		mCityModel.AddObserver("GetOfficePaid", OnCollection);
		mFlag.transform.parent.gameObject.SetActive(false);
		mIsShowFlag = false;
		mUserView = UnityHelper.Get<UserController>(ModuleManager.UIPanel, "AnchorTopLetf/UserInfoControl");
		base.Start();
	}

	protected void OnDestroy()
	{
		if (mCityModel != null)
		{
			mCityModel.RemoveObserver("CollectionProc", OnCollection);
			mCityModel.RemoveObserver("GetOfficePaid", OnCollection);
		}
		// Removes the accrual timer so it stops calling into a destroyed widget.
		UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
	}

	public BuildingValue buildData
    {
		get { return mData as BuildingValue; }
    }

	protected override void CommitData()
    {
		UserValue user = GlobalModel.GetUser();
		// Ids above 23000000 unlock by user level and show no level label. The rest unlock by town
		// level and read their level from the server data.
		if (mXml.id > 23000000)
        {
			if (user.level < mXml.open_point)
			{
				mInfo.SetActive(false);
			}
			else
			{
				mInfo.SetActive(true);
				mLbLevel.gameObject.SetActive(false);
				// For 23000002, when the user has a family, the emblem shows with huid and
				// family_name and the normal info is hidden.
				if (mXml.id == 23000002)
				{
					UIFamilyEM fm = UnityHelper.Get<UIFamilyEM>(transform, "FamilyEM");
					if (user.family_id > 0)
					{
						fm.gameObject.SetActive(true);
						fm.SetData(user.huid, user.family_name);
						mInfo.SetActive(false);
					}
					else
					{
						fm.gameObject.SetActive(false);
						fm.SetData(string.Empty, string.Empty);
					}
				}
				mLbName.text = mXml.name;
				mBuild.spriteName = GetBuildSprite(mXml.skin, user.level);
				mBuild.MakePixelPerfect();
			}
		}
		else 
		{
			if (mCityModel.townLevel < mXml.open_point)
			{
				// Storing 0 while locked means that, once unlocked, any level above 0 counts as a
				// rise and plays the effect. -1 only means no level has been seen yet, so the
				// first level is recorded without an effect.
				mLastLevel = 0;
				mInfo.SetActive(false);
			}
			else if (mData != null)
			{
				mInfo.SetActive(true);
				mLbLevel.gameObject.SetActive(true);
				if (mLastLevel == -1)
				{
					mLastLevel = buildData.clv;
				}
				else if (buildData.clv > mLastLevel)
				{
					mEffect.gameObject.SetActive(true);
					if (mEffect.isPlaying)
						mEffect.ResetToBeginning();
					else
						mEffect.Play();
					mLastLevel = buildData.clv;
                }
				mLbName.text = mXml.name;
				mLbLevel.text = buildData.clv.ToString();
				mBuild.spriteName = GetBuildSprite(mXml.skin, buildData.clv);
				mBuild.MakePixelPerfect();
				if (mXml.id == 22000008 || mXml.id == 22000004 || mXml.id == 22000010 || mXml.id == 22000011 || mXml.id == 22000012)
				{
					if (mXml.id == 22000008)
					{
						XmlFarm farm = XmlModel.Get<XmlFarm>(buildData.clv);
						mRate = farm.grain_second;
						mMaxNum = farm.maxgrain;
						mFlag.spriteName = "wheat";
					}
					else
					{
						XmlResidence home = XmlModel.Get<XmlResidence>(buildData.clv);
						mRate = home.gold_output_seconds;
						mMaxNum = home.maxgold;
						mFlag.spriteName = "gold";
					}
					// Stock is the stored money plus output since ptime. Example: money 100, 30
					// seconds elapsed and rate 2 give 160. The cap is applied only in UpdateTime,
					// which StartUpdateTime runs at once.
					mCurNum = buildData.money + (TimeHelper.serverTime - buildData.ptime) * mRate;
                StartUpdateTime();
                }
            }
			else if (mData == null)
        {
				mLbName.text = mXml.name;
				mLbLevel.gameObject.SetActive(false);
				mBuild.spriteName = GetBuildSprite(mXml.skin, mCityModel.townLevel);
				mBuild.MakePixelPerfect();
			}
		}
    }

	private void OnCollection(object data)
    {
		// Only the building last clicked reacts, and nothing happens while isAllGold is set.
		if(!mCityModel.isAllGold && mCityModel.lastClickBuild == mXml.id)
        {
            // One coin per 2000 collected, clamped to 3 through 20. Example: 9000 gives 4, 100
            // gives 3 and 50000 gives 20.
            int num = (int)mCurNum / 2000;
            if (num > 20)
                num = 20;
            if (num < 3)
                num = 3;
            // The amount is shown before ClearFlag resets mCurNum to 0, so this order matters.
            UIBattleLabel.Show("+" + (int)mCurNum, Color.green, ModuleManager.UIPanel.transform, ModuleManager.UIPanel.transform.InverseTransformPoint(transform.position));
            ClearFlag();
            GameObject coin = AssetManager.LoadAtModule("Coin", "City");
            Transform target = UnityHelper.GetObject(ModuleManager.UIPanel, mXml.id == 22000008 ? "AnchorTopRight/InfoGrid/Forage/Sprite" : "AnchorTopRight/InfoGrid/Gold/Sprite").transform;
            UICoin.Type type = mXml.id == 22000008 ? UICoin.Type.WHEAT : UICoin.Type.GOLD;
            for (int i = 0; i < num; i++)
            {
                CreateCoin(coin, target, type, AddCoinAnim);
            }
        }
	}

	private void AddCoinAnim()
	{
		// Only the first call after needDelay is set refreshes the user panel; later coins see the
		// flag already cleared.
		if (mGlobalModel.needDelay)
		{
			mGlobalModel.needDelay = false;
			mUserView.InvalidNow();
		}
	}
    /// <summary>
    /// Resets the local stock to num and rewrites the data's money and ptime to the server time, so
    /// a later CommitData recomputes from this point. OnClickBuild passes mCurNum so the amount
    /// survives until OnCollection displays it.
    /// </summary>
    public void ClearFlag(float num = 0)
    {
        mFlag.transform.parent.gameObject.SetActive(false);
        mIsShowFlag = false;
        mCurNum = num;
        if (mData != null)
        {
            buildData.money = (int)num;
            buildData.ptime = (int)TimeHelper.serverTime;
        }
    }
    private void CreateCoin(GameObject prefab, Transform target, UICoin.Type type, VoidEventHandler eventHandler)
    {
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        go.transform.parent = ModuleManager.UIPanel.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = ModuleManager.UIPanel.transform.InverseTransformPoint(transform.position);
        UICoin c_coin = go.GetComponent<UICoin>();
        c_coin.Move(target, type, eventHandler);
    }

    private void StartUpdateTime()
    {
        UpdateTime();
        // Removing before adding stops a repeated CommitData from stacking a second timer.
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
        UpdateManager.GetInstance().AddTimerHandler(UpdateTime, 1, -1);
    }

    private void UpdateTime()
    {
        // The flag appears once stock passes 1% of the cap and stays until ClearFlag. Example:
        // with a cap of 5000 it shows above 50.
        if (mCurNum / mMaxNum > 0.01f && !mIsShowFlag)
        {
            mIsShowFlag = true;
            mFlag.transform.parent.gameObject.SetActive(true);
        }
        mCurNum += mRate;
        if (mCurNum > mMaxNum)
        {
            mCurNum = mMaxNum;
        }
    }

	protected override void OnClickBuild(GameObject go)
    {
		// Ids above 23000000 check the user level and the others check the town level. While the
		// flag shows, a click collects instead of opening the menu.
		if (mXml.id > 23000000)
		{

			if (GlobalModel.GetUser().level < mXml.open_point)
				LabelAlert.Show(string.Format(XmlModel.GetLanguage("com_playeropen"), mXml.open_point));
			else
				BuildMenuPopup.Show(this); 
		}
		else if (mXml.id > 22000000)
        {
			if (mCityModel.townLevel < mXml.open_point)
				LabelAlert.Show(string.Format(XmlModel.GetLanguage("com_cityopen"), mXml.open_point));
			else if (mIsShowFlag)
			{
				ClearFlag(mCurNum);
				mCityModel.RequestCollectionProc(buildData.bid);
			}
			else
				BuildMenuPopup.Show(this);
        }
		base.OnClickBuild(go);
	}
}
