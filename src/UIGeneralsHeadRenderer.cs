/*
 * Shows one hero head from a GeneralsItemValue: selection highlight, training label, hero item and
 * whether it can be dragged. A click raises clickHead with the data, then clickHeadPos with the
 * local position.
 */
using UnityEngine;

public class UIGeneralsHeadRenderer : UIItemRenderer {
	private UISprite highlight;
	private UILabel mLblTraning;
	private UIHeroItemRenderer mHeroItem;

	/// <summary>
	/// NGUI calls this by message when the object is clicked; both events go to the same handler.
	/// </summary>
	private void OnClick(){
		if (eventHandler != null){
			eventHandler ("clickHead", mData);
			eventHandler ("clickHeadPos", gameObject.transform.localPosition);
		}
	}


	protected override void Start() {
		highlight = UnityHelper.GetSprite(transform, "Highlight");
		mLblTraning = UnityHelper.GetLabel(transform, "Traning");
		mLblTraning.text = XmlModel.GetLanguage("generalsHeroPopu_tranningOn");
		mHeroItem = UnityHelper.Get<UIHeroItemRenderer>(transform, "HeroItemRender");
		base.Start();
	}


	protected override void CommitData() {
		if (mData != null) {
			GeneralsItemValue value = (GeneralsItemValue)mData;
            highlight.gameObject.SetActive(value.isSelected);
			mLblTraning.gameObject.SetActive (value.isTraning);

			if (value.isSelected) {
                // A selected head shrinks to 95% scale; otherwise it returns to full size.
                mHeroItem.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
			} else {
                mHeroItem.transform.localScale = Vector3.one;
			}

            // Drag follows isDrag, but only when the drag component exists.
            if (transform.GetComponent<UIGeneralsHeadDragRenderer>())
            {
                transform.GetComponent<UIGeneralsHeadDragRenderer>().enabled = value.isDrag;
            }
			mHeroItem.Data = value;
		}
	}

}
