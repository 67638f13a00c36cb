/// <summary>
/// Shows up to two resource purchase offers per list row from a ResourcesItemValue. CommitData
/// fills one slot per entry of its item array from XMLBuyMoney, choosing sprites and backgrounds by
/// buy_type. Either button raises "Select" with the same value after writing its slot index into
/// num.
/// </summary>
public class UIShopResourcesItemRender : UIItemRenderer {
    private UnityEngine.GameObject[] item;

    private UILabel[] mLblBuyNum;

    private UILabel[] mLblItemInfo;

    private UIButton[] mBtn;

    private UILabel[] mLBlBtn;

    private UISprite[] mSpr;

    private UISprite[] mSprIcon;

    private UISprite[] mSprBg;

    private UISprite[] mSprBg1;


    protected override void Start() {
        this.item = new UnityEngine.GameObject[2];
        this.mLblBuyNum = new UILabel[2];
        this.mLblItemInfo = new UILabel[2];
        this.mBtn = new UIButton[2];
        this.mLBlBtn = new UILabel[2];
        this.mSpr = new UISprite[2];
        this.mSprIcon = new UISprite[2];
        this.mSprBg = new UISprite[2];
        this.mSprBg1 = new UISprite[2];
        for (int i = 0; i < 2; i++) {
            this.item[i] = UnityHelper.GetObject(base.transform, "item" + (i + 1));
            this.mBtn[i] = UnityHelper.GetButton(this.item[i], "Btn");
            this.mLblBuyNum[i] = UnityHelper.GetLabel(this.mBtn[i], "LblBuyNum");
            this.mLblItemInfo[i] = UnityHelper.GetLabel(this.mBtn[i], "LblItemInfo");
            this.mLBlBtn[i] = UnityHelper.GetLabel(this.mBtn[i], "Lbl");
            this.mSpr[i] = UnityHelper.GetSprite(this.mBtn[i], "Spr");
            this.mSprIcon[i] = UnityHelper.GetSprite(this.mBtn[i], "Spr1");
            this.mSprBg[i] = this.mBtn[i].gameObject.GetComponent<UISprite>();
            this.mSprBg1[i] = UnityHelper.GetSprite(this.mBtn[i], "bg1");
        }
        EventDelegate.Add(this.mBtn[0].onClick, new EventDelegate.Callback(this.OnBtn1));
        EventDelegate.Add(this.mBtn[1].onClick, new EventDelegate.Callback(this.OnBtn2));
        base.Start();
    }

    protected override void CommitData() {
        if (this.mData != null) {
            ResourcesItemValue value = this.mData as ResourcesItemValue;
            for (int i = 0; i < value.item.Length; i++) {
                // The first null entry hides its slot and ends the loop, so any later slot keeps
                // its previous state.
                if (value.item[i] == null) {
                    this.item[i].gameObject.SetActive(false);
                    break;
                }
                this.item[i].gameObject.SetActive(true);
                XMLBuyMoney xmlbuyMoney = XmlModel.Get("XMLBuyMoney", value.item[i].id) as XMLBuyMoney;
                // The name is shown only when get_num_type is above 1; otherwise the label is
                // cleared.
                if (value.item[i].get_num_type > 1) {
                    this.mLblItemInfo[i].text = xmlbuyMoney.name;
                } else {
                    this.mLblItemInfo[i].text = string.Empty;
                }
                this.mLBlBtn[i].text = value.item[i].cost_num.ToString();
                if (xmlbuyMoney.buy_type == 2) {
                    this.mLblBuyNum[i].text = value.item[i].get_num_num.ToString();
                } else {
                    this.mLblBuyNum[i].text = value.item[i].get_num_num.ToString();
                }
                int num = value.item[i].id % 3;
                if (num == 0) {
                    num = 3;
                }
                num++;
                // Only the second '_' part of pic_num is used, so "a_2" gives "Gold2" for buy_type
                // 2 or "Forage2" for buy_type 3.
                string[] pic_num = xmlbuyMoney.pic_num.Split(new char[] {
                '_'
            });
                if (xmlbuyMoney.buy_type == 2) {
                    this.mSpr[i].spriteName = "Gold" + pic_num[1];
                    this.mSprIcon[i].spriteName = "gold";
                }
                // A buy_type other than 2 or 3 leaves both sprites as the cell last had them.
                if (xmlbuyMoney.buy_type == 3) {
                    this.mSpr[i].spriteName = "Forage" + pic_num[1];
                    this.mSprIcon[i].spriteName = "wheat";
                }
                // buy_type 2 uses panel3 and panel5; every other type uses panel2 and panel4.
                if (xmlbuyMoney.buy_type == 2) {
                    this.mSprBg[i].spriteName = "panel3";
                    this.mSprBg1[i].spriteName = "panel5";
                } else {
                    this.mSprBg[i].spriteName = "panel2";
                    this.mSprBg1[i].spriteName = "panel4";
                }
            }
        }
    }

    private void OnBtn1() {
        // Slot 0 writes 0 into num and OnBtn2 writes 1, so the handler can tell which offer in the
        // shared value was picked.
        if (this.eventHandler != null) {
            (this.mData as ResourcesItemValue).num = 0;
            this.eventHandler("Select", this.mData);
        }
    }

    private void OnBtn2() {
        if (this.eventHandler != null) {
            (this.mData as ResourcesItemValue).num = 1;
            this.eventHandler("Select", this.mData);
        }
    }
}
