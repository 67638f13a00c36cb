/*
 * Map slot for one city region. CommitData shows the protection flag, the holder's name and family
 * emblem for occupied regions the player's level unlocks, and tints the building by the hostile
 * value. Empty regions are tinted only while their cold time runs, and untinted slots turn white
 * and hide the name panel.
 */
using UnityEngine;

public class UIPlaceBuild : UIBuild {

    private GameObject mSelect;
    private UISprite mSprColor;

    //攻防标志
    private UISprite mSprFlag;

    private UIFamilyEM mFamilyEM;

    protected override void Start()
    {
        mSelect = UnityHelper.GetObject(transform, "Select");
        mSprColor = UnityHelper.GetSprite(mBuild.transform, "Body");

        mSprFlag = UnityHelper.GetSprite(transform, "qi");
        mFamilyEM = UnityHelper.Get<UIFamilyEM>(transform, "FamilyEM");

        base.Start();
    }

    protected override void CommitData()
    {
        UserValue mUser = GlobalModel.GetUser();
        // Selection marker and emblem start hidden on every commit; only an unlocked occupied
        // region with a family turns the emblem on.
        mSelect.SetActive(false);
        mFamilyEM.gameObject.SetActive(false);
        if (mData != null)
        {
            PlaceValue data = mData as PlaceValue;
            mSprFlag.gameObject.SetActive(data.protect_time > 0);
            bool useColor = false;
            if (data.user_id != 0)
            {
                // Below the slot's open_point, an occupied region stays untinted and its name is
                // not set.
                if (mUser.level >= mXml.open_point)
                {
                    useColor = true;
                    if (data.family_name != string.Empty)
                    {
                        mFamilyEM.gameObject.SetActive(true);
                        mFamilyEM.SetData(data.huid);
                        mLbName.text = data.nickname;
                    }
                    else
                    {
                        mLbName.text = data.nickname;
                    }
                }
            }
            else
            {
                if(data.cold_time > 0)
                {
                    useColor = true;
                }
            }
            if (useColor)
            {
                // Red falls and green rises with hostile, with blue fixed at 128. For example,
                // hostile 200 gives (55, 200, 128) and hostile 0 gives (255, 0, 128).
                mBuild.color = new Color32((byte)(255 - data.hostile), (byte)data.hostile, 128, 255);
                mSprColor.color = new Color32((byte)(255 - data.hostile), (byte)data.hostile, 128, 255);
            }
            else
            {
                mLbName.transform.parent.gameObject.SetActive(false);
                mBuild.color = Color.white;
                mSprColor.color = Color.white;
            }
        }
    }
}
