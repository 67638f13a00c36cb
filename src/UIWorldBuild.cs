/*
 * One building on the world map. Below the building's open level CommitData shows a locked name.
 * Otherwise it shows the city's family name and emblem, the selection marker for the user's
 * current place and the building sprite. In every case it places the info block at the title
 * point.
 */
using UnityEngine;

public class UIWorldBuild : UIBuild
{
    private GameObject mSelect;

    private UIFamilyEM mFamilyEM;

    protected override void Start()
    {
        mSelect = UnityHelper.GetObject(transform, "Select");
        mFamilyEM = UnityHelper.Get<UIFamilyEM>(transform, "FamilyEM");
        base.Start();
    }

    protected override void CommitData()
    {
        // The building with id 13000001 is kept hidden.
        gameObject.SetActive(mXml.id != 13000001);
        UserValue user = GlobalModel.GetUser();
        if (user.level < mXml.open_point)
        {
            mLbName.text = XmlModel.GetLanguage("com_unopened");
        }
        else if (mData != null)
        {
            WorldCityValue place = mData as WorldCityValue;
            mSelect.SetActive(user.place_id == place.place_id);
            // The marker is raised above the title point by half of its sprite height.
            int height = mSelect.GetComponent<UISprite>().height / 2;
            mSelect.transform.localPosition = new Vector3(mXml.title_x, mXml.title_y + height);
            if (place.family_name != string.Empty)
            {
                mFamilyEM.gameObject.SetActive(true);
                mFamilyEM.SetData(place.huid);
                mLbName.text = place.family_name + "\n" + mXml.name;
            }
            else
            {
                mFamilyEM.gameObject.SetActive(false);
                mLbName.text = mXml.name;
            }
            mBuild.spriteName = mXml.skin;
            mBuild.MakePixelPerfect();
        }
        mInfo.transform.localPosition = new Vector3(mXml.title_x, mXml.title_y);
    }

    protected override void OnClickBuild(GameObject go)
    {
        // Without city data the click only shows the unopened text; with data it opens the build
        // menu 20 above the title point. The base handling runs in both cases.
        if (mData == null)
        {
            LabelAlert.Show(XmlModel.GetLanguage("com_unopened"));
        }
        else
        {
            BuildMenuPopup.Show(this, mXml.title_x, mXml.title_y + 20, false);
        }
        base.OnClickBuild(go);
    }
}
