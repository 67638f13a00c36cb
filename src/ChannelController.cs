/*
 * Shows the channel selection popup: up to three recently used channels from LoginModel in fixed
 * slots, plus a scrolling tiled list of all channels. A click on either a slot or a list item goes
 * through OnClickChannel. That handler marks the matching recent slots as selected, passes the
 * choice to the model and closes the popup. If the model has no channel collection yet, the list
 * is filled later when the model raises LoadComplete.
 */
using UnityEngine;

public class ChannelController : MonoBehaviour
{
    /// <summary>
    /// Fixed slots for recent channels; Start activates each one only when the model's matching
    /// entry has a non-empty name.
    /// </summary>
    private UIChannelItemRenderer mLastChannel1;
    private UIChannelItemRenderer mLastChannel2;
    private UIChannelItemRenderer mLastChannel3;

    private UIListLayoutTiled mLayout;

    private LoginModel mModel;

    private void Start()
    {
        UnityHelper.GetLabel(transform, "Title/Label").text = XmlModel.GetLanguage("login_title");
        UnityHelper.GetLabel(transform, "LastSign").text = XmlModel.GetLanguage("login_lastlogin");
        UnityHelper.GetLabel(transform, "AllSevers").text = XmlModel.GetLanguage("login_allserver");

        mLastChannel1 = UnityHelper.Get<UIChannelItemRenderer>(transform, "LastChannel/Channel1");
        mLastChannel2 = UnityHelper.Get<UIChannelItemRenderer>(transform, "LastChannel/Channel2");
        mLastChannel3 = UnityHelper.Get<UIChannelItemRenderer>(transform, "LastChannel/Channel3");

        mLastChannel1.eventHandler = OnClickChannel;
        mLastChannel2.eventHandler = OnClickChannel;
        mLastChannel3.eventHandler = OnClickChannel;

        mLayout = UnityHelper.Get<UIListLayoutTiled>(transform, "ScrollView/Layout");
        // List items report clicks through the same handler as the recent slots, so both paths
        // behave alike.
        mLayout.EventHandler = OnClickChannel;
        mLayout.ItemRenderer = AssetManager.LoadAtModule("ChannelItemRenderer", "Login");

        UIButton btnClose = UnityHelper.Get<UIButton>(transform, "Background/Close");
        EventDelegate.Add(btnClose.onClick, OnClose);

        mModel = ModelManager.GetModel<LoginModel>();

        // A recent entry with an empty name counts as unused, so its slot is left in its prefab
        // state with no data.
        if (mModel.LastChannel1.name != string.Empty)
        {
            mLastChannel1.gameObject.SetActive(true);
            mLastChannel1.Data = mModel.LastChannel1;
        }

        if (mModel.LastChannel2.name != string.Empty)
        {
            mLastChannel2.gameObject.SetActive(true);
            mLastChannel2.Data = mModel.LastChannel2;
        }

        if (mModel.LastChannel3.name != string.Empty)
        {
            mLastChannel3.gameObject.SetActive(true);
            mLastChannel3.Data = mModel.LastChannel3;
        }

        // The list is filled now or on LoadComplete; OnDestroy removes that observer in either
        // case.
        if (mModel.channelCollection == null)
        {
            mModel.AddObserver("LoadComplete", OnLoadComplete);
        }
        else
        {
            mLayout.DataProvider = mModel.channelCollection;
        }

    }

    /// <summary>
    /// Syncs isSelected on each active recent slot: a slot is selected when its channel name equals
    /// val.name, so matching is by name rather than by object. InvalidNow runs only when the flag
    /// changes; e.g. choosing the channel shown in slot 2 sets slot 2 true and clears slot 1 if it
    /// was selected.
    /// </summary>
    private void UpdateLastChannel(ChannelValue val)
    {
        if (mLastChannel1.gameObject.activeSelf)
        {
            ChannelValue lastChannel = mLastChannel1.Data as ChannelValue;
            bool isSelect = val.name == lastChannel.name ;
            if (lastChannel.isSelected != isSelect)
            {
                lastChannel.isSelected = isSelect;
                mLastChannel1.InvalidNow();
            }
        }

        if (mLastChannel2.gameObject.activeSelf)
        {
            ChannelValue lastChannel = mLastChannel2.Data as ChannelValue;
            bool isSelect = val.name == lastChannel.name ;
            if (lastChannel.isSelected != isSelect)
            {
                lastChannel.isSelected = isSelect;
                mLastChannel2.InvalidNow();
            }
        }

        if (mLastChannel3.gameObject.activeSelf)
        {
            ChannelValue lastChannel = mLastChannel3.Data as ChannelValue;
            bool isSelect = val.name == lastChannel.name;
            if (lastChannel.isSelected != isSelect)
            {
                lastChannel.isSelected = isSelect;
                mLastChannel3.InvalidNow();
            }
        }

    }

    private void OnDestroy()
    {
        if (mModel != null)
        {
             mModel.RemoveObserver("LoadComplete", OnLoadComplete);
            mModel = null;
        }
    }

    /// <summary>
    /// data is cast to ChannelValue, the recent slots are updated, then the model receives the
    /// choice with true as its second argument.
    /// </summary>
    private void OnClickChannel(string type, object data)
    {
        ChannelValue val = data as ChannelValue;
        UpdateLastChannel(val);

        mModel.SetChannel(val, true);
        OnClose();
    }

    private void OnLoadComplete(object data)
    {
        mLayout.DataProvider = mModel.channelCollection;
    }

    private void OnClose()
    {
        PopupManager.RemovePopup(this.gameObject, true);
    }

    public static void Show(Transform parent)
    {
        GameObject prefab = AssetManager.LoadAtModule("ChannelWindow", "Login");
        GameObject go = Instantiate(prefab) as GameObject;
        PopupManager.AddPopup(go, true, true, parent);
    }
}
