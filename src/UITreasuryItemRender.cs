/*
 * List row for one XmlTreasury entry. CommitData shows the level as "Lv." plus lv and shows the
 * Select marker from isSelect. A click raises "Click" with the row's data, but only when
 * eventHandler is set.
 */
using UnityEngine;

public class UITreasuryItemRender : UIItemRenderer
{
    private UILabel mLbLevel;
    private GameObject mSelect;
    
    protected override void Start()
    {
        mLbLevel = UnityHelper.GetLabel(transform, "lbLevel");
        mSelect = UnityHelper.GetObject(transform, "Select");
        UIEventListener.Get(gameObject).onClick = OnClickItem;
        base.Start();
    }

    protected override void CommitData()
    {
        XmlTreasury xml = mData as XmlTreasury;
        mSelect.SetActive(xml.isSelect);
        mLbLevel.text = "Lv." + xml.lv;
    }

    private void OnClickItem(GameObject go)
    {
        if (eventHandler != null)
            eventHandler("Click", mData);
    }
}
