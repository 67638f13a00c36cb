/*
 * Floats a skill-upgrade notice for a hero. Show parents a copy of the prefab to the given
 * transform, or to the first UIRoot, and sets its panel depth to 888 plus the shared static
 * mCount. Open reacts only to a HeroValue. It fills the hero cell and text, then slides up from y
 * -50 with a fade-in, holds 1s, rises to y 100 and fades out. Close destroys the object when the
 * position tween ends.
 */
using UnityEngine;

public class SkillAlert : DisableBehaviour
{
	public UILabel label;
	public UIHeroItemRenderer hero;
	/// <summary>
	/// Shared by every alert and lowered by Close.
	/// </summary>
	private static int mCount = 0;
	public void Open(object data)
	{
		if(data is HeroValue)
		{
			HeroValue value = data as HeroValue;
			hero.Data = value;
			XmlHero xmlHero = XmlModel.Get<XmlHero>(value.hero_id);
			label.text = string.Format(XmlModel.GetLanguage("battle_upskill"), xmlHero.name, value.skill_lv);
			transform.localPosition = new Vector3(0, -50, 0);
			TweenPosition animation = TweenPosition.Begin(gameObject, 0.5f, new Vector3(0, 0, 0));
			animation.method = UITweener.Method.EaseOut;
			TweenAlpha animationalpha = TweenAlpha.Begin(gameObject, 0.5f, 1);
			animationalpha.from = 0f;
			EventDelegate.Add(animation.onFinished, ()=>
			{
				// The fade lasts 0.5s while the rise lasts 1s, so the object is invisible before
				// Close runs.
				animation = TweenPosition.Begin(gameObject, 1f, new Vector3(0, 100, 0));
				animation.delay = 1;
				animation.method = UITweener.Method.EaseIn;
				animation.from = new Vector3(0, 0, 0);
				EventDelegate.Add(animation.onFinished, Close);
				animationalpha = TweenAlpha.Begin(gameObject, 0.5f, 0);
				animationalpha.delay = 1;
					
			}, true);
		}
	}
	public void Close()
	{
		Destroy(gameObject);
		mCount--;
	}
	
	public static void Show(object data,Transform parent = null)
	{
		if (parent == null && UIRoot.list.Count > 0)
				parent = UIRoot.list [0].transform;
		GameObject prefab = AssetManager.LoadAtCommon("SkillAlert");
		// With no prefab, nothing is shown.
		if (prefab == null)
			return;
		GameObject go = Object.Instantiate<GameObject>(prefab);
		go.transform.parent = parent;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		UIPanel panel = go.GetComponent<UIPanel>();
		panel.depth = 888 + mCount;
        SkillAlert script = go.GetComponent<SkillAlert>();
        script.Open(data);
    }
}
