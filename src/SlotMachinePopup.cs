/*
 * Popup that lists slot-machine descriptions from the XmlSlotDesc table, each paired with a
 * multiplier taken from the server's choose list. Show instantiates the prefab, registers it with
 * PopupManager and passes the data through SetData in the same call. Unity runs Start only
 * afterwards, so mData is already set when Start builds the list. Closing plays a sound and
 * removes the popup through PopupManager.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SlotMachinePopup : MonoBehaviour
{
    private MachineChooseListValue[] mData;

    protected void Start()
    {
        UnityHelper.GetLabel(transform, "lbTitle").text = XmlModel.GetLanguage("activity_slotshuomingtips");

        UIButton btnCloce = UnityHelper.GetButton(transform, "btnCloce");
        EventDelegate.Add(btnCloce.onClick, OnClose);

        UIListLayoutTiled tiled = UnityHelper.Get<UIListLayoutTiled>(transform, "SlotDescIItemView/ScrollView/ListContent");
        tiled.ItemRenderer = AssetManager.LoadAtModule("SlotDescItemRender", "Activity/item");

        ListCollection coll = new ListCollection();

        List<XmlSlotDesc> slotDesc = XmlModel.GetAll<XmlSlotDesc>();

        foreach (XmlSlotDesc desc in slotDesc)
        {
            foreach (MachineChooseListValue value in mData)
            {
                // Table rows use zero-based index and server ids are one-based, so id 3 matches
                // index 2. A num of 15 is shown as "1500%". Only the first matching entry is used
                // for each row, and rows with no matching id are left out of the list.
                if (desc.index == value.id - 1)
                {
                    desc.num = value.num + "00%";
                    coll.Add(desc);
                    break;
                }
            }
        }

        tiled.DataProvider = coll;

        tiled.InvalidAnimateNow(1);
    }

    public void SetData(MachineChooseListValue[] data)
    {
        mData = data;
    }

    public void OnClose()
    {
        AudioManager.PlayCloseSound();
        PopupManager.RemovePopup(gameObject);
    }

    public static void Show(MachineChooseListValue[] data) 
    {
        GameObject prefab = AssetManager.LoadAtModule("SlotMachinePopup", "Activity");
        // If the prefab fails to load, nothing is shown.
        if (null == prefab) return;
        
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        PopupManager.AddPopup(go);

        SlotMachinePopup slotMachinePopup = go.GetComponent<SlotMachinePopup>();
        // SetData runs right after Instantiate, before Unity calls Start, so Start finds the data
        // in place.
        slotMachinePopup.SetData(data);
    }
}
