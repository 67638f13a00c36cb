/// <summary>
/// Shows up to two gem recharge offers per list row. The row data is a string of XmlRecharge ids
/// joined by '_'; CommitData fills one slot per id from that table, and each slot's button raises
/// "Select" with its own XmlRecharge row. Start must run first, since it finds both slots' controls
/// under "item1" and "item2".
/// </summary>
public class UIShopGemItemRender : UIItemRenderer {
    private UnityEngine.GameObject[] item;

    private UILabel[] mLblBuyNum;

    private UILabel[] mLblItemInfo;

    private UIButton[] mBtn;

    private UILabel[] mLBlBtn;

    private UISprite[] Bg;

    private UISprite[] mSpr;


    protected override void Start() {
        this.item = new UnityEngine.GameObject[2];
        this.mLblBuyNum = new UILabel[2];
        this.mLblItemInfo = new UILabel[2];
        this.mBtn = new UIButton[2];
        this.mLBlBtn = new UILabel[2];
        this.mSpr = new UISprite[2];
        this.Bg = new UISprite[2];
        for (int i = 0; i < 2; i++) {
            this.item[i] = UnityHelper.GetObject(base.transform, "item" + (i + 1));
            this.mBtn[i] = UnityHelper.GetButton(this.item[i], "Btn");
            this.mLblBuyNum[i] = UnityHelper.GetLabel(this.mBtn[i], "LblBuyNum");
            this.mLblItemInfo[i] = UnityHelper.GetLabel(this.mBtn[i], "LblItemInfo");
            this.mLBlBtn[i] = UnityHelper.GetLabel(this.mBtn[i], "Lbl");
            this.mSpr[i] = UnityHelper.GetSprite(this.mBtn[i], "Spr");
            this.Bg[i] = UnityHelper.GetSprite(this.mBtn[i], "GameObject");
        }
        EventDelegate.Add(this.mBtn[0].onClick, new EventDelegate.Callback(this.OnBtn1));
        EventDelegate.Add(this.mBtn[1].onClick, new EventDelegate.Callback(this.OnBtn2));
        base.Start();
    }

    protected override void CommitData() {
        if (this.mData != null) {
            // For example "101_102" fills both slots, while "101" fills the first, hides the
            // second and stops.
            string[] ss = ((string)this.mData).Split(new char[] {
            '_'
        });
            for (int i = 0; i < 2; i++) {
                if (ss.Length > i) {
                    this.item[i].gameObject.SetActive(true);
                } else {
                    this.item[i].gameObject.SetActive(false);
                    break;
                }
                XmlRecharge rechargeXml = XmlModel.Get("XmlRecharge", int.Parse(ss[i])) as XmlRecharge;
                this.mLblItemInfo[i].text = rechargeXml.dec;
                this.mLblBuyNum[i].text = rechargeXml.gem.ToString();
                this.mLBlBtn[i].text = XmlModel.GetLanguage("shop_gem_item_laber") + rechargeXml.price.ToString();
                // Only the second '_' part of pic_num is used, so a pic_num of "a_3" gives sprite
                // "Gem3".
                string[] spriteName = rechargeXml.pic_num.Split(new char[] {
                '_'
            });
                this.mSpr[i].spriteName = "Gem" + spriteName[1];
                // The highlight shows only when the offer's if_monthly is above 0, the user's
                // mcard is above 0, and the offer's if_monthly is at most that of the XmlRecharge
                // row whose id is mcard; offer 1 against card row 2 shows it, offer 3 against 2
                // hides it.
                if (int.Parse(rechargeXml.if_monthly) > 0 && GlobalModel.GetUser().mcard > 0) {
                    if (int.Parse(rechargeXml.if_monthly) <= int.Parse(XmlModel.Get<XmlRecharge>(GlobalModel.GetUser().mcard).if_monthly)) {
                        this.Bg[i].gameObject.SetActive(true);
                    } else {
                        this.Bg[i].gameObject.SetActive(false);
                    }
                } else {
                    this.Bg[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnBtn1() {
        AudioManager.PlayButtonSound();
        if (this.eventHandler != null) {
            // The row string is split again on each click and the first id's row is passed; OnBtn2
            // does the same with the second id.
            string[] ss = ((string)this.mData).Split(new char[] {
            '_'
        });
            XmlRecharge value = XmlModel.Get("XmlRecharge", int.Parse(ss[0])) as XmlRecharge;
            this.eventHandler("Select", value);
        }
    }

    private void OnBtn2() {
        AudioManager.PlayButtonSound();
        if (this.eventHandler != null) {
            string[] ss = ((string)this.mData).Split(new char[] {
            '_'
        });
            XmlRecharge value = XmlModel.Get("XmlRecharge", int.Parse(ss[1])) as XmlRecharge;
            this.eventHandler("Select", value);
        }
    }
}
