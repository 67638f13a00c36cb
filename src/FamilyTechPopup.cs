/*
 * Lets the user pick a number of coins to donate to a family tech, within a limit. CommitData
 * works out that limit from the daily donation allowance in FamilyModel and, for most techs, from
 * the experience still needed to reach the level in mModel.levelTechData. The slider and the plus
 * and minus buttons keep coinNum and the count label in step. OK sends the whole number of coins
 * to the handler as "techDonate".
 */
using UnityEngine;
using LitJson;

public class FamilyTechPopup : UIAutoCommitBehaviour {
	private TypeEventHandler eventHandler;
	private FamilyModel mModel;
	private TechValue mData;

	//--------------------------------------------------------------------

	private UILabel mLblTitle;
	private UILabel mLblTodayMax;
	private UILabel mLblCancel;
	private UILabel mLblOK;
	private UILabel mLblTodayMaxNum;
	private UILabel mLblDonateNum;
	private UIButton mBtnSub;
	private UIButton mBtnAdd;
	private UIButton mBtnOK;
	private UIButton mBtnCancel;
	private UISlider mSlider;

	private int maxNum;//捐赠最大数量
	private float coinNum;//捐赠数量
	/// <summary>
	/// The plus and minus buttons set this just before they move the slider, so the slider callback
	/// keeps their exact coinNum instead of recomputing it.
	/// </summary>
	private bool isClickBtn;

	private static FamilyTechPopup mInstance = null;
	
	/// <summary>
	/// 初始化
	/// </summary>
	protected override void Start() {
		mModel = ModelManager.GetModel<FamilyModel>();

		//--------------------------------------------------------------------

		mLblTitle = UnityHelper.GetLabel(transform,"Title");
		mLblTodayMax = UnityHelper.GetLabel(transform,"Middle/Lbl_todayMax");
		mLblCancel = UnityHelper.GetLabel(transform,"Btn_cancel/Label");
		mLblOK = UnityHelper.GetLabel(transform,"Btn_OK/Label");
		mLblTodayMaxNum = UnityHelper.GetLabel(transform,"Middle/Lbl_todayMaxNum");
		mLblDonateNum = UnityHelper.GetLabel(transform,"Middle/Lbl_donateNum");

		mLblTitle.text = XmlModel.GetLanguage("family_techTitle");
		mLblTodayMax.text = XmlModel.GetLanguage("family_techTodayCan");
		mLblCancel.text = XmlModel.GetLanguage("family_cancel");
		mLblOK.text = XmlModel.GetLanguage("family_ok");

		mBtnSub = UnityHelper.GetButton(transform,"Btn_sub");
		mBtnAdd = UnityHelper.GetButton(transform,"Btn_add");
		mBtnOK = UnityHelper.GetButton(transform,"Btn_OK");
		mBtnCancel = UnityHelper.GetButton(transform,"Btn_cancel");

		EventDelegate.Add(mBtnSub.onClick, OnClickSub);
		EventDelegate.Add(mBtnAdd.onClick, OnClickAdd);
		EventDelegate.Add(mBtnOK.onClick, OnClickOK);
		EventDelegate.Add(mBtnCancel.onClick, OnClickCancel);

		mSlider = UnityHelper.Get<UISlider>(transform,"coinBar");
		EventDelegate.Add(mSlider.onChange, OnChangeSlider);

		base.Start();
	}

	private void OnChangeSlider() {
		if (isClickBtn) {
			isClickBtn = false;
		} else {
			// A drag sets the amount to the slider position times the limit; for example, 0.5 with
			// a limit of 100 gives 50. The label shows the amount cut to a whole number.
			coinNum = mSlider.value*maxNum;
		}
		mLblDonateNum.text = ((int)coinNum).ToString() + "/" + maxNum;
	}

	private void OnClickSub() {
		AudioManager.PlayButtonSound();
		if (coinNum <= 0) {
			return;
		}
		isClickBtn = true;
		// Moves by one coin and by one step of 1/maxNum on the slider, so with a limit of 50 each
		// click shifts the slider by 0.02.
		coinNum -= 1;
		mSlider.value -= (1f/maxNum);
		mLblDonateNum.text = ((int)coinNum).ToString() + "/" + maxNum;
	}

	private void OnClickAdd() {
		AudioManager.PlayButtonSound();
		if (coinNum >= maxNum) {
			return;
		}
		isClickBtn = true;
		coinNum += 1;
		mSlider.value += (1f/maxNum);
		mLblDonateNum.text = ((int)coinNum).ToString() + "/" + maxNum;
	}

	private void OnClickOK() {
		AudioManager.PlayButtonSound();
		// An amount under 1 after truncation closes the popup instead of sending. A positive
		// amount is sent, and the popup is left open here.
		if ((int)coinNum > 0) {
			eventHandler("techDonate",(int)coinNum);
		} else {
			Close();
		}
	}

	private void OnClickCancel() {
		AudioManager.PlayButtonSound();
		Hide();
	}
	
	/// <summary>
	/// 刷新界面
	/// </summary>
	protected override void CommitData() {
		if (mData != null) {
			//是否是初创建筑
			if (mData.tid == 19000101) {//发展中心
				// For this tid the limit is simply what is left of today's allowance: donateMaxNum
				// minus donateCurNum.
				maxNum = mModel.donateMaxNum - mModel.donateCurNum;
			} else {
				int num = 0;
				// Sums tech_exp for each level from mData.lv up to one below the target level,
				// then subtracts the progress already made and caps the result at today's
				// remaining allowance. For example, levels 3 and 4 needing 100 and 150 with cur 40
				// give 210, cut to 100 if only 100 is left today. If the target level is not above
				// mData.lv, nothing is added.
				for(int i=0; i<mModel.levelTechData.lv-mData.lv; i++) {
					XmlTechExp exp = XmlModel.Get<XmlTechExp>(mData.lv+i);
					num += exp.tech_exp;
				}
				//距离当前最大值
				maxNum = num - mData.cur;
				if (maxNum > mModel.donateMaxNum - mModel.donateCurNum) {
					maxNum = mModel.donateMaxNum - mModel.donateCurNum;
				}
			}

			// Shows the limit against the remaining allowance, then resets the count label and the
			// slider to zero for the new tech.
			mLblTodayMaxNum.text = maxNum + "/" + (mModel.donateMaxNum - mModel.donateCurNum);
			mLblDonateNum.text = "0/" + maxNum;

			mSlider.value = 0;
		}
	}
	
	/// <summary>
	/// 关闭
	/// </summary>
	private void Close() {
		eventHandler = null;
		mInstance = null;
		PopupManager.RemovePopup(gameObject,true);
	}

	/// <summary>
	/// 打开
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="handler">Handler.</param>
	public static void Show(TechValue data, TypeEventHandler handler = null) {
		if (mInstance == null) {
			GameObject prefab = AssetManager.LoadAtModule("FamilyTechPopup", "Family");
			GameObject go = GameObject.Instantiate(prefab) as GameObject;
			// The popup is added without a parent, before the component is looked up.
			PopupManager.AddPopup(go,true,true,null);
			mInstance = go.GetComponent<FamilyTechPopup>();
		}

		mInstance.mData = data;
		mInstance.eventHandler = handler;
		
		mInstance.InvalidNow();
	}
	/// <summary>
	/// 关闭
	/// </summary>
	public static void Hide() {
		if (mInstance != null) {
			mInstance.Close();
		}
	}

	/// <summary>
	/// 销毁时调用
	/// </summary>
	protected void OnDestroy() {
	}
}
