/*
 * Shows a hero from a pipe-separated string whose second field is the hero id, and raises
 * ClickJunHead with that id when the hero is clicked.
 */
using System;
using UnityEngine;

public class UIGeneralsJunHeroItemRenderer : UIItemRenderer {
	
	private UIHeroItemRenderer mHero;
	private UISprite mSpLight;

	protected override void Start() {
		mHero = UnityHelper.Get<UIHeroItemRenderer>(transform, "skill1");
        UIEventListener.Get(mHero.gameObject).onClick = ClickHeroData;
		mSpLight = UnityHelper.GetSprite (transform, "light");
		base.Start();
	}

	protected override void CommitData() {
		if (mData != null) {
			string data = mData as string;
            string[] splits = data.Split('|');
            mHero.Data = int.Parse(splits[1]);
            // The light shows when the first field is 0 or less and the id is positive; for
            // example, "0|1005" lights up hero 1005.
            mSpLight.gameObject.SetActive(int.Parse(splits[0]) <= 0 && int.Parse(splits[1]) > 0);
		}
	}

    private void ClickHeroData(GameObject go)
    {
        if (eventHandler != null)
        {
            string[] splits = (mData as string).Split('|');
            this.eventHandler("ClickJunHead", int.Parse(splits[1]));
        }
    }


}
