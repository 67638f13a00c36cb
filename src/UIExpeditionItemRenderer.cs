/*
 * Draws one NPC building on the expedition map from an NpcListValue and its XmlExpeditionMapPos
 * entry. The mission type, show and is_beat choose the building sprite suffix, collider, stars and
 * base. A click is reported as clickMapItem to eventHandler. addStar, playBoom and removeAnimation
 * replace the data and play effects, and addStar redraws through InvalidNow only after its tweens
 * finish. A shown, unbeaten building whose type is not 1 gets a BuildAnimate child, which addStar
 * destroys and removeAnimation hides.
 */
using UnityEngine;

public class UIExpeditionItemRenderer : UIItemRenderer 
{
	private UISprite build;
	private UISprite back;

	private GameObject star;
	private UISprite star1;
	private UISprite star2;
	private UISprite star3;

	private UISprite starTween;

    private BoxCollider box;

	protected override void Start()
	{
		build = UnityHelper.GetSprite(transform, "Build");
		back = UnityHelper.GetSprite(transform, "Back");

		star = UnityHelper.GetObject(transform, "star");
		star1 = UnityHelper.GetSprite(transform, "star/star1");
		star2 = UnityHelper.GetSprite(transform, "star/star2");
		star3 = UnityHelper.GetSprite(transform, "star/star3");

		starTween = UnityHelper.GetSprite(transform, "TweenStar");

        box = UnityHelper.Get<BoxCollider>(transform, "Build");

		UIEventListener.Get(build.gameObject).onClick = OnClickItem;
		base.Start();
	} 

	protected override void CommitData()
	{
		if(mData != null)
		{
			NpcListValue npcVal = mData as NpcListValue;
			XmlExpeditionMapPos xml = XmlModel.Get<XmlExpeditionMapPos>(npcVal.npc_id);

			starTween.gameObject.SetActive(false);

			// For type 2, a shown NPC uses _1 and is clickable, with stars only once beaten. For
			// type 1, _3 is used while unbeaten and _1 after, clickable only while unbeaten. Other
			// types use _1 while unbeaten and _2 after. Any hidden NPC is not clickable and uses
			// _2, except an unbeaten type 3, whose sprite is set to none.
			if(xml.mission_type == 2)
			{
				star.SetActive(true);
				if(npcVal.show == 1)
				{
					if(npcVal.is_beat == 0)
					{
						star.SetActive(false);
					}
					else
					{
						star.SetActive(true);
					}
					build.spriteName = xml.img + "_1";
                    box.enabled = true;
				}
				else
				{
					build.spriteName = xml.img + "_2";
                    box.enabled = false;
					star.SetActive(false);
				}
			}
			else if(xml.mission_type == 1)
			{
				star.SetActive(false);
				if(npcVal.show == 1)
				{
					if(npcVal.is_beat == 0)
					{
						build.spriteName = xml.img + "_3";
                        box.enabled = true;
					}
					else
					{
						build.spriteName = xml.img + "_1";
                        box.enabled = false;
					}
				}
				else
				{
					build.spriteName = xml.img + "_2";
                    box.enabled = false;
				}
			}
			else
			{
				star.SetActive(false);
				if(npcVal.show == 1)
				{
					if(npcVal.is_beat == 0)
					{
						build.spriteName = xml.img + "_1";
                        box.enabled = true;
					}
					else
					{
                        box.enabled = false;
						build.spriteName = xml.img + "_2";
					}
				}
				else
				{
					if(xml.mission_type == 3)
					{
						if(npcVal.is_beat == 1)
						{
							build.spriteName = xml.img + "_2";
						}
						else
						{
							build.spriteName = "none";
						}
					}
					else
					{
						build.spriteName = xml.img + "_2";
					}
                    box.enabled = false;
				}
			}
            build.MakePixelPerfect();
			// Each degree from 1 to 3 sets one more star sprite; degree 0 and any other value
			// leave the sprites as they were.
			switch(npcVal.degree)
			{
				case 0:
					break;
				case 1:
                    star1.spriteName = "Star11";
					break;
				case 2:
                    star1.spriteName = "Star11";
                    star2.spriteName = "Star31";
					break;
				case 3:
                    star1.spriteName = "Star11";
                    star2.spriteName = "Star31";
                    star3.spriteName = "Star51";
					break;
				default:
					break;
			}

            // The base sprite comes from the chapter named by mission_id. Type 1 gets a small base
            // and lifts the building by 10 while unbeaten, and type 3 hides the base.
            XmlExpeditionChapter xmlChapter = XmlModel.Get<XmlExpeditionChapter>(xml.mission_id);
            if (xml.mission_type == 1)
            {
                back.spriteName = xmlChapter.chapter_pic + "_2";
                back.SetDimensions(65,43);
                if (npcVal.is_beat > 0)
                {
                    back.transform.localPosition = new Vector3(0,0);
                    build.transform.localPosition = new Vector3(0, 0);
                }
                else
                {
                    back.transform.localPosition = new Vector3(0, -2);
                    build.transform.localPosition = new Vector3(0, 10);
                }
            }
            else if (xml.mission_type == 3)
            {
                back.gameObject.SetActive(false);
            }
            else
            {
                back.spriteName = xmlChapter.chapter_pic + "_2";
                back.transform.localPosition = new Vector3(0, -30);
                back.SetDimensions(124, 71);
            }

            // The name check stops a second BuildAnimate from being added when CommitData runs
            // again.
            if (npcVal.show == 1 && npcVal.is_beat == 0 && xml.mission_type!=1 && 
                UnityHelper.GetObject(transform, "BuildAnimate(Clone)")==null)
            {
                GameObject prefab = GameObject.Instantiate(AssetManager.LoadAtModule("BuildAnimate", "Expedition")) as GameObject;
                prefab.transform.parent = transform;
                prefab.transform.localScale = new Vector3(0.8f, 0.8f);
                prefab.transform.localPosition = new Vector3(0, -32);
            }

		}
	}

	private void OnClickItem(GameObject go)
	{
		NpcListValue npcVal = mData as NpcListValue;
		build.transform.localScale = new Vector3(0.8f,0.8f);

		eventHandler("clickMapItem",npcVal);
	}

	public void addStar(object data)
	{
		NpcListValue npcVal = data as NpcListValue;

		// Places the animated star over its slot: degree 1 at x -35, 2 at 0 and 3 at 35, with
		// sprite Star11, Star31 or Star51 to match the static stars.
		float x = (npcVal.degree - 2) * 35.0f;
		//增加星级动画
		starTween.gameObject.SetActive(true);
		starTween.spriteName = (npcVal.degree == 1) ? "Star11" : ("Star" + (npcVal.degree * 2 - 1) + "1");
		starTween.transform.localPosition = new Vector3(x,-33,0);
		// mData is replaced without a redraw here; the finish of the second tween calls InvalidNow
		// to draw the new degree.
		mData = data;
		TweenScale tws = TweenScale.Begin(starTween.gameObject, 1.0f, new Vector3(2.0f,2.0f));
		EventDelegate.Add(tws.onFinished, delegate()
		{
			TweenScale tws2 = TweenScale.Begin(starTween.gameObject,1.0f,new Vector3(1.0f,1.0f));
			EventDelegate.Add(tws2.onFinished, delegate()
			{
				starTween.gameObject.SetActive(false);
				InvalidNow();
			}, true);
		}, true);
        if (UnityHelper.GetObject(transform, "BuildAnimate(Clone)") != null)
        {
            GameObject.DestroyObject(UnityHelper.GetObject(transform, "BuildAnimate(Clone)"));
        }
    }

    //战斗胜利时动画
    public void playBoom(object data)
    {
        Data = data;
        // The explosion prefab is added as a child of this item after a 0.5 second delay.
        UIDelayCall.Begin(gameObject,0.5f,delegate()
        {
            GameObject prefab = GameObject.Instantiate(AssetManager.LoadAtModule("Animation", "Siege")) as GameObject;
            prefab.transform.parent = transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = Vector3.zero;
        });
    }
    //NPC死亡情况下动画
    public void removeAnimation(object data)
    {
        Data = data;
        if (UnityHelper.GetObject(transform, "BuildAnimate(Clone)") != null)
        {
            UnityHelper.GetObject(transform, "BuildAnimate(Clone)").SetActive(false);
        }
    }
}
