using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Shop tab "recharge": the XmlRecharge packs, two a row (gem packs and month cards). A pack is paid
    /// through the platform SDK (PlatformManager.Pay); its answer comes back as LoginModel "Sdk_Pay".
    /// Gems and the card are granted by the server (resource push), never here.
    /// </summary>
    public class ShopGemController
    {
        private global::ShopGemController mView;
        private LoginModel mLoginModel;
        private UIListContent mList;
        private ListCollection mCollection;

        public ShopGemController(global::ShopGemController view)
        {
            mView = view;
        }

        public void Start()
        {
            mLoginModel = ModelManager.GetModel<LoginModel>();
            mLoginModel.AddObserver("Sdk_Pay", OnPay);
            InitView();
        }

        private void InitView()
        {
            UnityHelper.GetLabel(mView.transform, "LblTips").text = XmlModel.GetLanguage("shop_gem_tips");
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("ShopGemItem", "Shop");
            mCollection = new ListCollection();
            List<XmlRecharge> packs = XmlModel.GetAll<XmlRecharge>();
            packs.Sort((a, b) => a.cid.CompareTo(b.cid));
            for (int i = 0; i < packs.Count; i += 2)
            {
                mCollection.Add(packs[i].cid + (i + 1 < packs.Count ? "_" + packs[i + 1].cid : string.Empty));
            }
            mList.DataProvider = mCollection;
            mList.eventHandler = OnSelectItem;
        }

        public void OnDestroy()
        {
            mLoginModel.RemoveObserver("Sdk_Pay", OnPay);
        }

        private void OnSelectItem(string type, object data)
        {
            XmlRecharge xml = data as XmlRecharge;
            if (type != "Select" || xml == null) return;
            UserValue user = GlobalModel.GetUser();
            // A month card no better than the running one is not sold again (the row is lit).
            if (int.Parse(xml.if_monthly) > 0 && user.mcard > 0
                && int.Parse(xml.if_monthly) <= int.Parse(XmlModel.Get<XmlRecharge>(user.mcard).if_monthly))
            {
                LabelAlert.Show(XmlModel.GetLanguage("shop_gem_mcard_active"));
                return;
            }
            ASObject order = new ASObject();
            order["pid"] = xml.pid;
            order["cid"] = xml.cid;
            order["price"] = xml.price;
            order["gem"] = xml.gem;
            order["user_id"] = user.id;
            PlatformManager.GetInstance().Pay(order);
        }

        private void OnPay(object data)
        {
            ASObject result = data as ASObject;
            bool paid = result != null && result.ContainsKey("status") && System.Convert.ToInt32(result["status"]) == 1;
            LabelAlert.Show(XmlModel.GetLanguage(paid ? "shop_gem_pay_success" : "shop_gem_pay_fail"));
        }
    }
}
