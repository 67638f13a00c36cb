/*
 * Draws a number string as a row of atlas sprites, one per character. CommitData reuses the child
 * sprites, adds more as needed, and switches on only as many as there are characters. It names
 * each from prefix plus character, sizes it and adds its width to a total. Layout then places the
 * sprites left to right from a start set by the pivot. The Number setter, Create and the Execute
 * context menu all run CommitData.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumberSprite : MonoBehaviour
{
	public UIAtlas atlas;
	public UIWidget.Pivot pivot = UIWidget.Pivot.Center;
	public string prefix = string.Empty;
	public string num = string.Empty;
	public string Number
	{
		set
		{
			this.num = value;
			this.CommitData();
		}
	}
	private List<UISprite> mSprites;
	private float mActualWidth;
	private void CommitData()
	{
		// Collects inactive children as well, so sprites hidden by a shorter earlier number are
		// reused.
		UISprite[] componentsInChildren = base.GetComponentsInChildren<UISprite>(true);
		this.mSprites = new List<UISprite>(componentsInChildren);
		this.mActualWidth = 0f;
		// New sprites are added only until there are as many as characters. Extra sprites are kept
		// and hidden by the next loop.
		for (int i = this.mSprites.Count; i < this.num.Length; i++)
		{
			this.mSprites.Add(this.CreateSprite());
		}
		for (int j = 0; j < this.mSprites.Count; j++)
		{
			this.mSprites[j].gameObject.SetActive((j < this.num.Length));
		}
		for (int k = 0; k < this.num.Length; k++)
		{
			// Each call adds its sprite's width to mActualWidth, which was reset above, so Layout
			// can center on the total.
			this.SetNumberSprite(this.mSprites[k], this.num[k]);
		}
		this.Layout();
	}
	private void Layout()
	{
		for (int i = 0; i < this.mSprites.Count; i++)
		{
			Transform transform = this.mSprites[i].transform;
			if (i == 0)
			{
				// Center starts at minus half the total width. For "123" with widths 20, 18 and 22
				// (total 60), the sprites land at -30, -10 and 8.
				if (this.pivot == UIWidget.Pivot.Center)
				{
					transform.localPosition = new Vector3(-this.mActualWidth / 2f, 0f, 0f);
				}
				else if (this.pivot == UIWidget.Pivot.Left)
				{
					transform.localPosition = new Vector3(0f, 0f, 0f);
				}
			}
			else if (i != 0)
			{
				Vector3 localPosition = this.mSprites[i - 1].transform.localPosition;
				// Each sprite starts at the previous one's x plus its width. This works because
				// every created sprite has a Left pivot.
				float num = localPosition.x + this.mSprites[i - 1].width;
				transform.localPosition = new Vector3(num, 0f, 0f);
			}
		}
	}
	private UISprite CreateSprite()
	{
		GameObject gameObject = new GameObject();
		gameObject.layer = LayerMask.NameToLayer("Module");
		gameObject.transform.parent = base.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.name = "NumberSprite";
		UISprite uISprite = gameObject.AddComponent<UISprite>();
		uISprite.atlas = this.atlas;
		// A Left pivot makes localPosition.x the sprite's left edge, which Layout depends on.
		uISprite.pivot = UIWidget.Pivot.Left;
		return uISprite;
	}
	private void SetNumberSprite(UISprite sp, char num)
	{
		// The character is appended as text, so prefix "n" and digit '5' give the sprite name
		// "n5".
		sp.spriteName = this.prefix + num;
		sp.MakePixelPerfect();
		this.mActualWidth += sp.width;
	}
	[ContextMenu("Execute")]
	public void Execute()
	{
		this.CommitData();
	}
	public static GameObject Create(Transform parent, UIAtlas atlas, string prefix, Vector3 position, int depth, string number)
	{
		GameObject gameObject = new GameObject();
		gameObject.transform.parent = parent;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = position;
		gameObject.name = "NumberSprite";
		// Each number gets its own panel, so depth sets its draw order against other panels.
		UIPanel uIPanel = gameObject.AddComponent<UIPanel>();
		uIPanel.depth = depth;
		NumberSprite numberSprite = gameObject.AddComponent<NumberSprite>();
		numberSprite.atlas = atlas;
		numberSprite.prefix = prefix;
		// The field is set directly and CommitData is called once, instead of going through the
		// Number setter.
		numberSprite.num = number;
		numberSprite.CommitData();
		return gameObject;
	}
}
