/*
 * Shows the level-up notice with two rows, old level to new level and previous order to current
 * order. Show creates the popup, registers it with PopupManager, then calls SetData. In auto mode
 * the confirm button is hidden and a tween sequence closes the popup by itself; otherwise it waits
 * for Close.
 */
using UnityEngine;

public class LevelUpPopup : MonoBehaviour
{
	public UILabel title;
	public UIButton btnConfirm;
	public UIItemDescLabel topLabel;
	public UIItemDescLabel bottomLabel;

	public void Close()
	{
		PopupManager.RemovePopup(gameObject, true);
	}
	
	public void SetData(int level, int order, bool isAuto)
	{
		title.text = XmlModel.GetLanguage("com_level");
		XmlLevelupGift xmlLevelupGift = XmlModel.Get<XmlLevelupGift>(level);
		// The previous order is order minus gift[2] for this level, clamped at 0: order 50 with
		// gift[2] "20" shows 30 then 50.
		int tmpNum = order - int.Parse(xmlLevelupGift.gift[2]);
		topLabel.SetData("[666666]" + XmlModel.GetLanguage("com_userlevel") + "[-]", (level - 1) + "#A#" + "[00ff00]" + level + "[-]", string.Empty, string.Empty, 26);
		bottomLabel.SetData("[666666]" + XmlModel.GetLanguage("com_userorder") + "[-]", (tmpNum < 0 ? 0 : tmpNum) + "#A#" + "[00ff00]" + order + "[-]", string.Empty, string.Empty, 26);
		btnConfirm.gameObject.SetActive(!isAuto);
		if(isAuto)
		{
			PlayAnimation();
		}
	}
	
	void PlayAnimation()
	{
		// The popup rises from y -100 to 0 over 0.2s with a fade-in. When that ends, it waits
		// 1.5s, rises to y 100 over 0.3s while fading out, then calls Close. Both handlers are
		// one-shot.
		TweenPosition animation = TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
		animation.method = UITweener.Method.EaseOut;
		animation.from = new Vector3(0f, -100f);
		
		TweenAlpha animation2 = TweenAlpha.Begin(gameObject, 0.2f, 1f);
		animation2.from = 0f;
		
		EventDelegate.Add(animation.onFinished, ()=>
		{
			GetComponent<UIPanel>().alpha = 1f;
			animation = TweenPosition.Begin(gameObject, 0.3f, new Vector3(0f, 100f));
			animation.delay = 1.5f;
			animation.method = UITweener.Method.EaseIn;
			
			animation2 = TweenAlpha.Begin(gameObject, 0.3f, 0f);
			animation2.delay = 1.5f;
			
			EventDelegate.Add(animation.onFinished, Close, true);
		}, true);
	}
	
	public static void Show(int level, int order, bool isAuto = true)
	{
		GameObject prefab = AssetManager.LoadAtControls("LevelUpPopup");
		GameObject go = Object.Instantiate<GameObject>(prefab);
		PopupManager.AddPopup(go, false, false, null);
		LevelUpPopup script = go.GetComponent<LevelUpPopup>();
		script.SetData(level, order, isAuto);
	}
}
