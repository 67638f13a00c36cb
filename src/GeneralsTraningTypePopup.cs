/*
 * Lets the player pick one of three training types for a selected general. Show stores the
 * training data, the hero and the callback, then adds the popup. Start computes three experience
 * amounts from the city's camp level and the training level, fills the labels and buttons, and
 * shows the hero's experience bar. Each type button stores its amount in GeneralsModel.expNum and
 * closes. Close passes the chosen type, 1 to 3, to the callback, while the close button passes
 * nothing.
 */
using System;

using UnityEngine;


/// <summary>
/// 训练方式选择
/// </summary>
public class GeneralsTraningTypePopup : UIAutoCommitBehaviour
{
    #region 变量声明
    /// <summary>
    /// 城市数据模块
    /// </summary>
    private CityModel mCityModel;

    /// <summary>
    /// 武将数据模块
    /// </summary>
    private GeneralsModel mModel;

    /// <summary>
    /// 武将数据
    /// </summary>
    private GeneralsItemValue mSelectHero;

    /// <summary>
    /// 武将训练
    /// </summary>
    private GeneralsTrainingData mTraningValue;

    /// <summary>
    /// 回调区分不同功能模块.
    /// </summary>
    private EventHandler eventHandler = null;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private UIButton mBtnClose;
    /// <summary>
    /// 当前选择
    /// </summary>
    private int selectType = 0;

    /// <summary>
    /// 武将头视图
    /// </summary>
    private UIGeneralsHeadRenderer mHero;

    /// <summary>
    /// 进度条
    /// </summary>
    private UIProgressBar mProgress;

    /// <summary>
    /// 进度条经验
    /// </summary>
    private UILabel mLblProgress;

    //训练方式按钮
    private UIButton mBtnType1;

    private UIButton mBtnType2;

    private UIButton mBtnType3;

    /// <summary>
    /// 经验
    /// </summary>
    private UILabel mLblExp1;
    private UILabel mLblExp2;
    private UILabel mLblExp3;
    /// <summary>
    /// 标题
    /// </summary>
    private UILabel mLblTitle;

    /// <summary>
    /// 文字显示
    /// </summary>
    private UILabel mLblTypeShow1;
    private UILabel mLblTypeShow2;
    private UILabel mLblTypeShow3;

    /// <summary>
    /// 时间
    /// </summary>
    private UILabel mLblTime1;
    private UILabel mLblTime2;
    private UILabel mLblTime3;

    /// <summary>
    /// 经验数值
    /// </summary>
    private int exp1;
    private int exp2;
    private int exp3;
    #endregion

    #region 继承方法
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mModel = ModelManager.GetModel<GeneralsModel>();
        mCityModel = ModelManager.GetModel<CityModel>();

        mLblExp1 = UnityHelper.GetLabel(transform, "type1/num2");
        // mTraningValue is dereferenced here, so Show must set it before Start runs. All three
        // types share this base from SLGMath.TranningExp: type 2 doubles it and type 3 triples it,
        // so a base of 40 yields 40, 80 and 120.
        exp1 = SLGMath.TranningExp(mCityModel.campLevel, SLGMath.StartPre(mTraningValue.value.level));
        mLblExp1.text = "" + exp1;

        mLblExp2 = UnityHelper.GetLabel(transform, "type2/num2");
        exp2 = SLGMath.TranningExp(mCityModel.campLevel, SLGMath.StartPre(mTraningValue.value.level)) * 2;
        mLblExp2.text = "" + exp2;

        mLblExp3 = UnityHelper.GetLabel(transform, "type3/num2");
        exp3 = SLGMath.TranningExp(mCityModel.campLevel, SLGMath.StartPre(mTraningValue.value.level)) * 3;
        mLblExp3.text = "" + exp3;

        mLblTitle = UnityHelper.GetLabel(transform, "title");
        mLblTitle.text = XmlModel.GetLanguage("generalsHeroPopu_traninghero");

        mLblTypeShow1 = UnityHelper.GetLabel(transform, "type1/typeName");
        mLblTypeShow1.text = XmlModel.GetLanguage("generalsHeroPopu_traningTime");
        mLblTypeShow2 = UnityHelper.GetLabel(transform, "type2/typeName");
        mLblTypeShow2.text = XmlModel.GetLanguage("generalsHeroPopu_traningTime");
        mLblTypeShow3 = UnityHelper.GetLabel(transform, "type3/typeName");
        mLblTypeShow3.text = XmlModel.GetLanguage("generalsHeroPopu_traningTime");

        mLblTime1 = UnityHelper.GetLabel(transform, "type1/num1");
        mLblTime1.text = XmlModel.GetLanguage("generalsHeroPopu_traningHour");
        mLblTime2 = UnityHelper.GetLabel(transform, "type2/num1");
        mLblTime2.text = XmlModel.GetLanguage("generalsHeroPopu_traningHour");
        mLblTime3 = UnityHelper.GetLabel(transform, "type3/num1");
        mLblTime3.text = XmlModel.GetLanguage("generalsHeroPopu_traningHour");

        mBtnClose = UnityHelper.GetButton(transform, "btnClose");
        EventDelegate.Add(mBtnClose.onClick, Close);

        mBtnType1 = UnityHelper.GetButton(transform, "Btn_type1");
        UnityHelper.GetLabel(mBtnType1, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_traningStar");
        // The button numbers scale with camp level by factors of 100, 300 and 2, so at camp level
        // 5 they read 500, 1500 and 10.
        UnityHelper.GetLabel(mBtnType1, "num").text = ((int)(mCityModel.campLevel) * 100).ToString();

        // Each anonymous delegate binds its button to a fixed type number.
        EventDelegate.Add(mBtnType1.onClick, delegate()
        {
            SelecteType(1);
        });

        mBtnType2 = UnityHelper.GetButton(transform, "Btn_type2");
        EventDelegate.Add(mBtnType2.onClick, delegate()
        {
            SelecteType(2);
        });
        UnityHelper.GetLabel(mBtnType2, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_traningStar");
        UnityHelper.GetLabel(mBtnType2, "num").text = ((int)(mCityModel.campLevel) * 300).ToString();

        mBtnType3 = UnityHelper.GetButton(transform, "Btn_type3");
        EventDelegate.Add(mBtnType3.onClick, delegate()
        {
            SelecteType(3);
        });
        UnityHelper.GetLabel(mBtnType3, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_traningStar");
        UnityHelper.GetLabel(mBtnType3, "num").text = ((int)(mCityModel.campLevel) * 2).ToString();

        mHero = UnityHelper.Get<UIGeneralsHeadRenderer>(transform, "hero");

        // Data is assigned even when mSelectHero is null; only the progress bar below is guarded.
        mHero.Data = mSelectHero;
        mLblProgress = UnityHelper.GetLabel(transform, "ProgressBar/numberLbl");
        mProgress = UnityHelper.Get<UIProgressBar>(transform, "ProgressBar/progressBar");
        if (mSelectHero != null)
        {
            // Progress is current experience over GeneralsModel.AllExp for the hero's level and
            // star; 300 of 1200 fills a quarter and reads "300/1200".
            mProgress.value = mSelectHero.hero.exp / (float)mModel.AllExp(mSelectHero.hero.level, mSelectHero.hero.star);
            mLblProgress.text = (float)mSelectHero.hero.exp + "/" + (float)mModel.AllExp(mSelectHero.hero.level, mSelectHero.hero.star);
        }
        // A fresh popup reports no type until a button is pressed.
        selectType = 0;
        base.Start();
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// 界面显示
    /// </summary>
    /// <param name="traningValue">武将训练</param>
    /// <param name="hero">武将数据</param>
    /// <param name="handler">回调</param>
    public static void Show(GeneralsTrainingData traningValue, GeneralsItemValue hero, EventHandler handler)
    {
        GameObject prefab = AssetManager.LoadAtModule("GeneralsTraningTypePopup", "Generals");
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        GeneralsTraningTypePopup comp = go.GetComponent<GeneralsTraningTypePopup>();
        comp.mSelectHero = hero;
        comp.eventHandler = handler;
        comp.mTraningValue = traningValue;
        PopupManager.AddPopup(go, true, false);
        comp.InvalidNow();
    }
    #endregion

    #region 内部回调方法
    /// <summary>
    /// 关闭当前功能模块界面
    /// </summary>
    private void Close()
    {
        // Only a chosen type is reported. eventHandler receives the type as a boxed int, which
        // GeneralsTraningHeroPopup.SelectTypeCallBack unboxes.
        if (selectType!= 0)
        {
            if (eventHandler != null)
            {
                eventHandler(selectType);
            }
        }
        // Cleared before removal, so a later Close on the same instance reports nothing.
        selectType = 0;
        PopupManager.RemovePopup(gameObject);
    }
    /// <summary>
    /// 选择训练方式
    /// </summary>
    /// <param name="num"></param>
    private void SelecteType(int num)
    {
        // The type is stored before Close, which reads it. The matching amount goes to
        // GeneralsModel.expNum, and a number outside 1 to 3 leaves expNum unchanged.
        selectType = num;
        if (num == 1)
        {
            mModel.expNum = exp1;
        }
        else if (num == 2)
        {
            mModel.expNum = exp2;
        }
        else if (num == 3)
        {
            mModel.expNum = exp3;
        }
        Close();
    }

    #endregion
}
