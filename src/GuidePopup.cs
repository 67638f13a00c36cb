/*
 * Story popup. Start fills the label with the guide_story text and wires the two buttons. Skipping
 * turns off the label's TypewriterEffect, writes the full text again and shows only the confirm
 * button. Confirming raises onClose if a handler is set.
 */
using UnityEngine;

public class GuidePopup : MonoBehaviour
{
	public VoidEventHandler onClose;

	private UILabel mLabel;
	private UIButton mBtnConfirm;
	private UIButton mBtnSkip;

	protected void Start()
	{
		mLabel = UnityHelper.GetLabel(transform, "Label");
		mBtnConfirm = UnityHelper.GetButton(transform, "btnConfirm");
		EventDelegate.Add(mBtnConfirm.onClick, OnConfirm);
		mBtnSkip = UnityHelper.GetButton(transform, "btnSkip");
		EventDelegate.Add(mBtnSkip.onClick, OnSkip);
        mLabel.text = XmlModel.GetLanguage("guide_story");
	}

	public void ShowConfirm()
	{
		mBtnConfirm.gameObject.SetActive(true);
		mBtnSkip.gameObject.SetActive(false);
	}

	public void OnSkip()
	{
		mLabel.GetComponent<TypewriterEffect>().enabled = false;
		mLabel.text = XmlModel.GetLanguage("guide_story");
		ShowConfirm();
	}

	private void OnConfirm()
	{
		if (onClose != null)
			onClose();     
	}
}
