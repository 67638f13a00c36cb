/*
 * Shows a popup with one arena player's details: name, level, rank, power, formation, guild badge,
 * hero list and, when given, prosperity. Show instantiates the prefab and picks a mode from the
 * runtime type of its data. A DefianterValue is rendered directly. A power or prosperity ranking
 * entry instead makes CommitData ask the ranking model for that player; the model's "Player_info"
 * notification reaches PlayerInfo, which turns the reply into a DefianterValue, switches to mode 0
 * and renders. Start subscribes to that notification and OnBtnClose unsubscribes before removing
 * the popup.
 */
using UnityEngine;

public class ArenaPlayerInfoPopup : UIAutoCommitBehaviour
{
    public DefianterValue mValue;
    public BattleProsperityListValue mBattleValue;
    /// <summary>
    /// Show sets this mode. For 1 and 2, CommitData only sends a request. It lays out the labels
    /// only for 0, which PlayerInfo sets once the reply arrives.
    /// </summary>
    public int mType;// 0 排名 1 人气 2 战斗力

    /// <summary>
    /// Stays -1 unless Show receives a prosperity entry. Only a value above -1 makes CommitData
    /// show the prosperity labels and shift the power labels.
    /// </summary>
    public int mProsperity = -1;

    /// <summary>
    /// PlayerInfo copies this into order_num, so a fetched player's rank is the one passed to Show,
    /// not one taken from the reply.
    /// </summary>
    public int mRanking = -1;

    public RankUserPowerValue mRankUserPowerValue;

    private RankingModel mModel;

    /// <summary>
    /// The content.
    /// </summary>
    private UIListContent mListContent;
    /// <summary>
    /// The collection.
    /// </summary>
    private ListCollection mCollection;

    /// <summary>
    /// The button close.
    /// </summary>
    private UIButton mBtnClose;

    /// <summary>
    /// The player icon.
    /// </summary>
    public UISprite mPlayerIcon;
    /// <summary>
    /// The lbl name.
    /// </summary>
    private UILabel mLblName;
    /// <summary>
    /// The lbl lv.
    /// </summary>
    private UILabel mLblLv;
    /// <summary>
    /// The lbl ranking.
    /// </summary>
    private UILabel mLblRanking;
    /// <summary>
    /// The lbl ranking number.
    /// </summary>
    private UILabel mLblRankingNum;
    /// <summary>
    /// The lbl power.
    /// </summary>
    private UILabel mLblPower;
    /// <summary>
    /// The lbl power number.
    /// </summary>
    private UILabel mLblPowerNum;
    /// <summary>
    /// The lbl formation.
    /// </summary>
    private UILabel mLblFormation;
    /// <summary>
    /// The lbl formation info.
    /// </summary>
    private UILabel mLblFormationInfo;
    /// <summary>
    /// The lbl guild.
    /// </summary>
    private UILabel mLblGuild;
    /// <summary>
    /// The lbl guild info.
    /// </summary>
    private UILabel mLblGuildInfo;
    /// <summary>
    /// The icon.
    /// </summary>
    private UnityEngine.GameObject Icon;
    /// <summary>
    /// The spr icon1.
    /// </summary>
    private UISprite mSprIcon1;
    /// <summary>
    /// The spr icon2.
    /// </summary>
    private UISprite mSprIcon2;
    /// <summary>
    /// The spr icon3.
    /// </summary>
    private UISprite mSprIcon3;
    /// <summary>
    /// The spr formation.
    /// </summary>
    private UISprite SprFormation;

    /// <summary>
    /// The lbl prosperity.
    /// </summary>
    private UILabel mLblProsperity;
    /// <summary>
    /// The lbl prosperity number.
    /// </summary>
    private UILabel mLblProsperityNum;

    /// <summary>
    /// Show the specified parent.
    /// </summary>
    public static void Show(object data, int rankingNum = -1, int num = -1, Transform parent = null)
    {
        // 加载自身
        GameObject tmpObject = AssetManager.LoadAtModule("ArenaPlayerInfoPopup", "Arena");
        // 实例化自身
        GameObject tmpObject1 = Instantiate(tmpObject) as GameObject;
        // 获取组件
        ArenaPlayerInfoPopup tmpPopup = tmpObject1.GetComponent<ArenaPlayerInfoPopup>();
        // 添加弹窗
        PopupManager.AddPopup(tmpObject1, true, false, parent);

        // 初始化数据
        if (data is RankUserPowerValue)
        {
            // For a power ranking entry, the rank is kept here and CommitData later requests the
            // player by userId.
            tmpPopup.mRanking = rankingNum;
            tmpPopup.mType = 2;
            tmpPopup.mRankUserPowerValue = data as RankUserPowerValue;
        }

        if (data is BattleProsperityListValue)
        {
            // A prosperity entry also carries the prosperity count, and its use_id is what
            // CommitData requests.
            tmpPopup.mRanking = rankingNum;
            tmpPopup.mProsperity = num;
            tmpPopup.mType = 1;
            tmpPopup.mBattleValue = data as BattleProsperityListValue;
        }
        // mType is not set here, so rendering this value directly relies on mType being 0.
        if (data is DefianterValue)
        {
            tmpPopup.mValue = data as DefianterValue;
        }

        // 调用初始化展示方法
        tmpPopup.InvalidNow();
    }
    /// <summary>
    /// 实例化方法
    /// </summary>
    protected override void Start()
    {
        // 获取model
        mModel = ModelManager.GetModel<RankingModel>();
        // 添加事件绑定
        mModel.AddObserver("Player_info", PlayerInfo);

        // 查找布局组件
        mListContent = UnityHelper.GetObject(this.transform, "ScrollView/ListContent").GetComponent<UIListContent>();
        // 设置列表项渲染器
        mListContent.ItemRenderer = AssetManager.LoadAtControls("HeroItemRender");
        // 填充数据
        mListContent.DataProvider = null;
        // 查找关闭按钮
        mBtnClose = UnityHelper.GetButton(this.transform, "BtnClose");
        // 绑定关闭事件
        EventDelegate.Add(mBtnClose.onClick, OnBtnClose);

        // 查找对象组件   
        mPlayerIcon = UnityHelper.GetSprite(this.transform, "HeroItemRender/Head/Icon");
        mLblName = UnityHelper.GetLabel(this.transform, "LblName");
        mLblLv = UnityHelper.GetLabel(this.transform, "LblLv");
        mLblRanking = UnityHelper.GetLabel(this.transform, "LblRanking");
        mLblRankingNum = UnityHelper.GetLabel(this.transform, "LblRankingNum");
        mLblPower = UnityHelper.GetLabel(this.transform, "LblPower");
        mLblPowerNum = UnityHelper.GetLabel(this.transform, "LblPowerNum");
        mLblFormation = UnityHelper.GetLabel(this.transform, "LblFormation");
        mLblFormationInfo = UnityHelper.GetLabel(this.transform, "LblFormationInfo");
        mLblGuild = UnityHelper.GetLabel(this.transform, "LblGuild");
        mLblGuildInfo = UnityHelper.GetLabel(this.transform, "LblGuildInfo");
        // CreateIcon fills the three badge sprites, which are looked up under the Icon object, and
        // CommitData positions that whole group.
        Icon = UnityHelper.GetObject(this.transform, "Icon");
        mSprIcon1 = UnityHelper.GetSprite(Icon, "Icon1");
        mSprIcon2 = UnityHelper.GetSprite(Icon, "Icon2");
        mSprIcon3 = UnityHelper.GetSprite(Icon, "Icon3");
        SprFormation = UnityHelper.GetSprite(this.transform, "SprFormation");



        // 查找对象组件 玩家人气
        mLblProsperity = UnityHelper.GetLabel(this.transform, "LblProsperity");
        mLblProsperityNum = UnityHelper.GetLabel(this.transform, "LblProsperityNum");

        // 方法主体
        base.Start();
    }

    /// <summary>
    /// Only the first entry of list_vo is read. Its fields and hero list are copied into a new
    /// DefianterValue, mType is set to 0, and CommitData is called directly, so the popup renders
    /// without another request.
    /// </summary>
    private void PlayerInfo(object data)
    {
        RankHeroListValue tmpValue = data as RankHeroListValue;

        mValue = new DefianterValue();
        mType = 0;

        mValue.nickname = tmpValue.list_vo[0].nickname;
        mValue.level = tmpValue.list_vo[0].level;
        mValue.familyname = tmpValue.list_vo[0].familyname;
        mValue.power = tmpValue.list_vo[0].power;
        mValue.form_id = tmpValue.list_vo[0].form_id;
        mValue.order_num = mRanking;
        
        mValue.pic = tmpValue.list_vo[0].pic;
		
		
        mValue.user_id = tmpValue.list_vo[0].user_id;
        mValue.huid = tmpValue.list_vo[0].huid;
        // The array has the same length as the reply's hero list, and each element is a fresh
        // DeheroValue holding the id, level and quality.
        mValue.hero_info = new DeheroValue[tmpValue.list_vo[0].hero_info.Length];
        for (int i = 0; i < tmpValue.list_vo[0].hero_info.Length; i++)
        {
            mValue.hero_info[i] = new DeheroValue();
            mValue.hero_info[i].hero_id = tmpValue.list_vo[0].hero_info[i].hero_id;
            mValue.hero_info[i].hero_lv = tmpValue.list_vo[0].hero_info[i].hero_lv;
            mValue.hero_info[i].quality = tmpValue.list_vo[0].hero_info[i].quality;
        }

        // mType is already 0 at this point, so CommitData takes the rendering branch instead of
        // requesting again.
        CommitData();
    }
    /// <summary>
    /// 展示内容
    /// </summary>
    protected override void CommitData()
    {


        // Nothing is drawn for modes 2 and 1. The reply to the request comes back through
        // PlayerInfo.
        if (mType == 2)
        {
            mModel.RankingPlayerInfo(mRankUserPowerValue.userId);
        }
        if (mType == 1)
        {
            mModel.RankingPlayerInfo(mBattleValue.use_id);
        }

        if (mType == 0)
        {
            // The head sprite name is "h" followed by pic, e.g. pic 12 gives "h12".
            mPlayerIcon.spriteName = "h" + mValue.pic;
            mLblName.text = mValue.nickname;
            mLblLv.text = "Lv." + mValue.level.ToString();
            mLblRanking.text = XmlModel.GetLanguage("arena_ranking");
            mLblRankingNum.text = mValue.order_num.ToString();
            // Places the rank number 5 units right of the rank label's right edge. A label at x
            // -100 with width 60 puts the number at -35.
            mLblRankingNum.transform.localPosition = new Vector3(mLblRanking.transform.localPosition.x + mLblRanking.localSize.x + 5, mLblRankingNum.transform.localPosition.y, 1);
            mLblPower.text = XmlModel.GetLanguage("arena_power");
            // Each run of this branch moves the power label 100 units right of its current
            // position. The number is then placed 5 units right of the label's x, not its right
            // edge.
            mLblPower.transform.localPosition = new Vector3(mLblPower.transform.localPosition.x + 100, mLblPower.transform.localPosition.y, 1);
            mLblPowerNum.text = mValue.power.ToString();
            mLblPowerNum.transform.localPosition = new Vector3(mLblPower.transform.localPosition.x + 5, mLblPower.transform.localPosition.y, 1);
            mLblFormation.text = XmlModel.GetLanguage("arena_formation");
            // A form_id of 0 means no formation, so the name, sprite and caption are cleared or
            // hidden. Otherwise the name comes from the XmlFormation table and the sprite is named
            // by the id. The caption sits 5 units left of the name's left edge, e.g. a name
            // centred at 50 with width 80 puts it at 5.
            if (mValue.form_id != 0)
            {
                mLblFormationInfo.text = (XmlModel.Get("XmlFormation", mValue.form_id) as XmlFormation).name;
                SprFormation.spriteName = mValue.form_id.ToString();
                mLblFormation.transform.localPosition = new Vector3(mLblFormationInfo.transform.localPosition.x - mLblFormationInfo.localSize.x / 2 - 5, mLblFormationInfo.transform.localPosition.y, 1);
            }
            else
            {
                mLblFormationInfo.text = string.Empty;
                SprFormation.gameObject.SetActive(false);
                mLblFormation.text = string.Empty;
            }
            // An empty family name hides the guild caption. Otherwise the badge is built from huid
            // when huid is present and hidden when it is not.
            if (mValue.familyname.Equals(string.Empty))
            {
                mLblGuild.gameObject.SetActive(false);
            }
            else
            {
                mLblGuild.text = XmlModel.GetLanguage("arena_guild");
                if (mValue.huid != null && !mValue.huid.Equals(string.Empty))
                {
                    CreateIcon(mValue.huid);
                }
                else
                {
                    Icon.gameObject.SetActive(false);
                }
                // The badge and guild name follow the caption. With caption x 0, width 40 and an
                // Icon1 width of 30 at scale 1, the badge centre goes to 60 and the name to 80.
                Icon.transform.localPosition = new Vector3(mLblGuild.transform.localPosition.x + mLblGuild.localSize.x + 5 + mSprIcon1.localSize.x * mSprIcon1.transform.localScale.x / 2, mLblGuild.transform.localPosition.y, 1);
                mLblGuildInfo.text = mValue.familyname;
                mLblGuildInfo.transform.localPosition = new Vector3(mLblGuild.transform.localPosition.x + mLblGuild.localSize.x + 10 + mSprIcon1.localSize.x * mSprIcon1.transform.localScale.x, mLblGuild.transform.localPosition.y, 1);
            }
            // Each hero entry becomes a HeroValue for the list renderer, and a fresh collection
            // replaces the previous data provider.
            mCollection = new ListCollection();
            for (int i = 0; i < mValue.hero_info.Length; i++)
            {
                HeroValue mHeroValue = new HeroValue();
                mHeroValue.level = mValue.hero_info[i].hero_lv;
                mHeroValue.hero_id = mValue.hero_info[i].hero_id;
                mHeroValue.quality_id = mValue.hero_info[i].quality;
                mCollection.Add(mHeroValue);
            }
            mListContent.DataProvider = mCollection;
            mListContent.InvalidAnimateNow(1);

            // With a prosperity count, the power label moves 150 left, ending 50 left of where it
            // stood before the earlier 100 shift, and the prosperity label moves 50 left. Each
            // number then sits 5 units right of its label's x.
            if (mProsperity > -1)
            {
                mLblProsperity.text = XmlModel.GetLanguage("ranking_prosperity_num");
                mLblProsperityNum.text = mProsperity.ToString();
                mLblPower.transform.localPosition = new Vector3(mLblPower.transform.localPosition.x - 150, mLblPower.transform.localPosition.y, 1);
                mLblPowerNum.transform.localPosition = new Vector3(mLblPower.transform.localPosition.x + 5, mLblPowerNum.transform.localPosition.y, 1);
                mLblProsperity.transform.localPosition = new Vector3(mLblProsperity.transform.localPosition.x - 50, mLblProsperity.transform.localPosition.y, 1);
                mLblProsperityNum.transform.localPosition = new Vector3(mLblProsperity.transform.localPosition.x + 5, mLblProsperityNum.transform.localPosition.y, 1);
            }
        }
    }

    /// <summary>
    /// Raises the btn close event.
    /// </summary>
    public void OnBtnClose()
    {
        AudioManager.PlayCloseSound();
        // mModel is set in Start, so a popup closed before Start ran has no observer to remove. A
        // popup that stays subscribed would keep receiving the model's calls after removal.
        if (mModel != null)
        {
            mModel.RemoveObserver("Player_info", PlayerInfo);
        }
        PopupManager.RemovePopup(gameObject);
    }

    /// <summary>
    /// huid is split on commas, and its first three parts name the badge layers, e.g. "a,b,c" gives
    /// "1_a", "2_b" and "3_c". A string with fewer than three parts throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void CreateIcon(string str)
    {
        Icon.gameObject.SetActive(true);
        string[] tmp = str.Split(new char[] { ',' });
        mSprIcon1.spriteName = "1_" + tmp[0];
        mSprIcon2.spriteName = "2_" + tmp[1];
        mSprIcon3.spriteName = "3_" + tmp[2];
    }

}
