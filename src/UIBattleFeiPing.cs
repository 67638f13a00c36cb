/*
 * Plays a skill banner, showing the hero's body art, the skill icon and the skill name. It slides
 * in, holds, slides out and then destroys itself. A static counter of live banners raises the
 * panel depth of each new one.
 */
using UnityEngine;

public class UIBattleFeiPing : MonoBehaviour {
	public UIPanel panel;
	public UIPanel body;
	public UITexture texture;
	public GameObject top;
	public GameObject bottom;
	public GameObject iconBg;
	public UISprite skill;
	public UISprite skillBorder;
	public UILabel skillName;
	public float stayTime = 1.5f;
	public float moveTime = 0.5f;

	private static int count = 0;
	/// <summary>
	/// The body rises from START to STADY while opening, then leaves upward to END.
	/// </summary>
	private static Vector3 START = new Vector3(0, -300);
	private static Vector3 STADY = new Vector3(0, -100);
	private static Vector3 END = new Vector3(0, 100);

	protected void Start () {
		// Panel depth is 220 plus the number of banners alive, with the body one higher. For
		// example, the first banner gets 220 and 221.
		panel.depth = 220 + count;
		body.depth = panel.depth + 1;
		count++;
	}

	protected void OnDestroy () {
		count--;
	}

	public void PlayTween (int heroId, XmlSkill xml, float timeScale) {
		skill.spriteName = xml.source_id.ToString();
		skillName.text = xml.name;
		skillBorder.spriteName = "item_" + xml.quality_lv;
		texture.mainTexture = AssetManager.LoadTexture(AssetURI.GetHeroBodyPath("b" + heroId));

		//opening
		TweenPosition tweenBody = TweenPosition.Begin(body.gameObject, moveTime/timeScale, STADY);
		tweenBody.from = START;
		tweenBody.method = UITweener.Method.EaseOut;
		// The icon backdrop slides in from the left edge, while the top and bottom pieces enter
		// from opposite corners.
		TweenPosition.Begin(iconBg, moveTime/timeScale, new Vector3(0, -180)).from = new Vector3(-1280, -180);
		TweenAlpha.Begin(body.gameObject, moveTime/timeScale, 1).from = 0;

		TweenPosition tweenTop = TweenPosition.Begin(top, moveTime/timeScale, new Vector3(250, 200));
		tweenTop.from = new Vector3(-750, -800);
		tweenTop.method = UITweener.Method.EaseOut;
		TweenAlpha.Begin(top, moveTime/timeScale, 1).from = 0;

		TweenPosition tweenBottom = TweenPosition.Begin(bottom, moveTime/timeScale, new Vector3(-250, -200));
		tweenBottom.from = new Vector3(750, 800);
		tweenBottom.method = UITweener.Method.EaseOut;
		TweenAlpha.Begin(bottom, moveTime/timeScale, 1).from = 0;

		// The exit sequence starts only after the bottom piece finishes its entry; the one-shot
		// flag runs it once.
		EventDelegate.Add (tweenBottom.onFinished, delegate () {
			//ending
			TweenPosition end = TweenPosition.Begin (body.gameObject, moveTime / timeScale, END);
			end.method = UITweener.Method.EaseIn;
			end.delay = stayTime / timeScale;
			TweenPosition.Begin (iconBg, moveTime / timeScale, new Vector3 (1280, -180)).delay = stayTime / timeScale;
			skill.gameObject.SetActive (true);
			skillName.gameObject.SetActive (true);

			TweenAlpha.Begin (body.gameObject, moveTime / timeScale, 0).delay = stayTime;
			TweenPosition ct = TweenPosition.Begin (top, moveTime / timeScale, new Vector3 (900, 850));
			ct.method = UITweener.Method.EaseIn;
			ct.delay = stayTime / timeScale;
			TweenAlpha.Begin (top, moveTime / timeScale, 0).delay = stayTime;
			TweenPosition cb = TweenPosition.Begin (bottom, moveTime / timeScale, new Vector3 (-900, -850));
			cb.method = UITweener.Method.EaseIn;
			cb.delay = stayTime / timeScale;
			TweenAlpha.Begin (bottom, moveTime / timeScale, 0).delay = stayTime;
			// The banner is destroyed when the bottom piece's exit tween completes.
			EventDelegate.Add (cb.onFinished, delegate() {
				Destroy (gameObject);
			}, true);
		}, true);
	}
}
