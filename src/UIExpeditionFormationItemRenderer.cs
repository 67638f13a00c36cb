/*
 * Shows one formation slot from an id in mData. An id of 0 or -1 leaves the slot empty, and ids
 * above 11000000 show that hero's head photo from XmlHero. Any other id shows the Npc marker,
 * using a sprite named after the id.
 */
using UnityEngine;

public class UIExpeditionFormationItemRenderer : UIItemRenderer
{
	private UISprite headBack;
	private UISprite head;

	private GameObject mGoNpc;
	private UISprite enemyType; 

	protected override void Start()
	{
		headBack = UnityHelper.GetSprite(transform, "Hero");
		head = UnityHelper.GetSprite(transform, "Hero/Head");

		mGoNpc = UnityHelper.GetObject(transform, "Npc");
		enemyType = UnityHelper.GetSprite(transform, "Npc/EnemyType");

        headBack.gameObject.SetActive(false);
		mGoNpc.SetActive(false);
		base.Start();
	}

	protected override void CommitData()
	{
		if(mData != null)
		{
			int id = int.Parse(mData.ToString());
			if(id == 0 || id == -1)
			{
                headBack.gameObject.SetActive(false);
				mGoNpc.SetActive(false);
			}
			else if(id > 11000000)
			{
                headBack.gameObject.SetActive(true);
				mGoNpc.SetActive(false);
				head.spriteName = XmlModel.Get<XmlHero>(id).head_photo_id;
			}
			else
			{
                mGoNpc.SetActive(true);
				headBack.gameObject.SetActive(false);
				enemyType.spriteName = id.ToString();
			}
		}
	}


}
