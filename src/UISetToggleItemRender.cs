/*
 * One row of the push or gold settings lists: a labelled toggle bound to the SettingConfig key
 * named by its XmlSetConfig row. Every change is saved with changeSet. From the second change on,
 * it also plays a sound and, for type 1 rows, sends RequestSetPush with the row's id.
 */
using UnityEngine;

/// <summary>
/// 设置开关项
/// </summary>
public class UISetToggleItemRender : UIItemRenderer
{
    private const int index = 4;
    private UIToggle mToggle;
    private bool mIsFirst = true;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mToggle = UnityHelper.Get<UIToggle>(transform, "Toggle");
        base.Start();
        SetToggleValue value = (mData as SetToggleValue);
        UILabel updateBtn = gameObject.GetComponent<UILabel>();
        updateBtn.text = value.xml.name;

        // Picks one of four backgrounds by index modulo 4: row index 2 shows "background2", and
        // index 5 shows "background1".
        GameObject background = UnityHelper.GetObject(transform, "background" + (value.index % index));
        background.SetActive(true);

        EventDelegate.Add(mToggle.onChange, delegate()
        {
            SettingConfig.changeSet(value.xml.key, mToggle.value);
            if (!mIsFirst)
            {
                AudioManager.PlaySound("other");

                if (value.xml.type == 1)
                {
                    CityModel model = ModelManager.GetModel<CityModel>();
                    model.RequestSetPush(value.xml.id, mToggle.value ? 1 : 0,false);
                }
            }
            else
            {
                mIsFirst = false;
            }
        });
    }

    /// <summary>
    /// 数据提交
    /// </summary>
    protected override void CommitData()
    {
        SetToggleValue value = (mData as SetToggleValue);
        // Reloads the toggle from the stored setting every time data is committed.
        mToggle.value = SettingConfig.GetSetting(value.xml.key);
    }
}
