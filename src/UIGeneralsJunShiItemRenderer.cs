/*
 * Shows one GeneralsJunShiData entry, switching between a filled group and an empty group
 * according to hasData. Static captions are localised once in Start. The description, attribute
 * and title texts come from localised keys built from the entry's isNum, while proportion and
 * number are shown as given.
 */
using UnityEngine;

public class UIGeneralsJunShiItemRenderer : UIItemRenderer {

	private GameObject mOpen;
	private GameObject mNull;
	private UILabel mLblDesc;
	private UILabel mLblAttribute;
	private UILabel mLblProportion;
	private UILabel mLblNum;
    private UILabel mLblTitle;
    private UILabel mLblShow1;
    private UILabel mLblShow2;
    private UILabel mLblShow3;


	protected override void Start() {
		mOpen = UnityHelper.GetObject(transform, "show");
		mNull = UnityHelper.GetObject(transform, "null");
		mLblDesc = UnityHelper.GetLabel(transform, "null/desc");
		mLblAttribute = UnityHelper.GetLabel(transform, "show/attributeNum");
		mLblProportion = UnityHelper.GetLabel(transform, "show/proportionNum");
		mLblNum = UnityHelper.GetLabel(transform, "show/numericalNum");
        mLblTitle = UnityHelper.GetLabel(transform, "bg/Label");
        mLblShow1 = UnityHelper.GetLabel(transform, "show/attribute");
        mLblShow2 = UnityHelper.GetLabel(transform, "show/proportion");
        mLblShow3 = UnityHelper.GetLabel(transform, "show/numerical");
        mLblShow1.text = XmlModel.GetLanguage("generalsHeroPopu_junShow1");
        mLblShow2.text = XmlModel.GetLanguage("generalsHeroPopu_junShow2");
        mLblShow3.text = XmlModel.GetLanguage("generalsHeroPopu_junShow3");
		base.Start();
	}

	protected override void CommitData() {
		if (mData != null) {
			// Data of another type makes data null here.
			GeneralsJunShiData data = mData as GeneralsJunShiData;
			// Only visibility changes here; every label below is updated in both states, so hidden
			// labels still carry current text.
			if (data.hasData) {
				mOpen.gameObject.SetActive(true);
				mNull.gameObject.SetActive(false);

			}else {
				mOpen.gameObject.SetActive(false);
				mNull.gameObject.SetActive(true);
			}
            // For example, isNum 2 looks up generalsHeroPopu_show2, generalsHeroPopu_type2 and
            // generalsHeroPopu_title2.
            mLblDesc.text = XmlModel.GetLanguage("generalsHeroPopu_show" + data.isNum); 
            mLblAttribute.text = XmlModel.GetLanguage("generalsHeroPopu_type" + data.isNum);
            mLblProportion.text = data.proportion;
            mLblNum.text = data.num;
            mLblTitle.text = XmlModel.GetLanguage("generalsHeroPopu_title" + data.isNum);
		}
	}
	protected void OnDestroy() {
		
	}
}
