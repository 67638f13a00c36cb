/*
 * Lays out one chat message in one of two prebuilt layouts, chosen by isSelf, and reports the
 * resulting size through mActualWidth and mActualHeight. BuildMessage points the cur fields at the
 * chosen layout's widgets, then fills in the avatar, name and message. A message with showinfo
 * becomes a clickable equipment link that opens ItemDescPopup. Setting Data marks the renderer
 * invalid, so CommitData rebuilds it from the new ChatValue.
 */
using System;

public class UIFamilyTianxiaChatMessageRenderer : UIActualSizeItemRenderer
    {
		public UnityEngine.GameObject other;
		public UnityEngine.GameObject otherBG;
		public UILabel otherMsg;
		public UILabel otherName;
        public UILabel otherFM;
		public UISprite otherHead;
		
		public UnityEngine.GameObject self;
		public UnityEngine.GameObject selfBG;
		public UILabel selfMsg;
		public UILabel selfName;
        public UILabel selfFM;
		public UISprite selfHead;
		
		private UILabel curMsg;
		private UnityEngine.BoxCollider curBox;
		private UILabel curName;
		private UILabel curFM;
		private UnityEngine.GameObject curBG;
		private UISprite curHead;
		
		private bool isSelf;
		
		private static string[] FM = new string[] { string.Empty,string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
		private static string[] CL = new string[] { "[ffffff]", "[00ff00]", "[0088ff]", "[ff00ff]", "[ff0000]", "[ff0000]", "[666666]" };

        private void OnClickName()
        {
            ChatValue value = mData as ChatValue;

            // Name clicks are forwarded only when a handler is set and the channel is neither 4
            // nor 5, the same channels whose names BuildMessage leaves blank.
            if (eventHandler != null && value.channelId != 4 && value.channelId != 5)
            {
                eventHandler("ClickName", value.data);
            }
        }
		private void OnClickItem(UnityEngine.GameObject go)
		{
			// The link under the last touch point must split into three colon-separated parts; the
			// third is parsed as the item id passed to ItemDescPopup.
			String url = curMsg.GetUrlAtPosition(UICamera.lastWorldPosition);
			if (url != null)
			{
				string[] path = url.Split(':');
				if (path.Length == 3)
				{
				       ItemDescPopup.Show(int.Parse(path[2]),null,1);

				}
			}
		}

        protected void BuildMessage(ChatValue value)
        {
			other.SetActive(!isSelf);
			self.SetActive(isSelf);
			
			if (isSelf)
			{
				curMsg = selfMsg;
				curName = selfName;
                curFM = selfFM;
				curBG = selfBG;
			}
			else
			{
				curMsg = otherMsg;
				curName = otherName;
                curFM = otherFM;
				curBG = otherBG;
				curHead = otherHead;
                UIButton button = otherHead.transform.parent.GetComponent<UIButton>();
                EventDelegate.Add(button.onClick, new EventDelegate.Callback(OnClickName));
				
			}
			
			curBox =  curMsg.GetComponent<UnityEngine.BoxCollider>();
			UIEventListener.Get(curMsg.gameObject).onClick=OnClickItem;
			
			// Alternate rows get a background: indexes 0, 2 and 4 show it.
			curBG.SetActive(value.index % 2 == 0);
            if (value.data != null)
            {
                curHead.spriteName = "h" + value.data.avatarId.ToString();
            }

			if (value.channelId == 4||value.channelId == 5)
            {
                curName.text = string.Empty;
			}
			else
			{
				String str = string.Empty; ;
				UserValue user = GlobalModel.GetUser();
				// Only the current user's own name is wrapped in a yellow NGUI color tag.
				if (value.data != null && value.data.playerId == user.id)
				{
					str = str + "[ffff00]"+value.playerName +"[-]";
				}
				else
				{
					str = str + value.playerName;
				}
                curName.text = str;
			}
		
			if (value.showinfo != null)
			{
				String[] path = value.showinfo.Split(':');
				// With three parts, the third names an XmlEquip entry, and the text becomes its
				// quality color plus a url link around the bracketed item name. The collider is
				// enabled so taps reach OnClickItem.
				if (path.Length ==3)
				{
					XmlEquip tempequip=XmlModel.Get<XmlEquip>(path[2]);
				   curMsg.text = ColorConfig.QulityStr[tempequip.quality_id] + "[url=" + value.showinfo+ "][" + tempequip.item_name + "][-][-]";
					curBox.enabled = true;
				}
				curMsg.MakePixelPerfect();
			}
			else
			{
				// Plain messages are grey and not clickable, and UIAddSpriteAtLabel is refreshed
				// after the text changes.
				curBox.enabled = false;
				curMsg.text = "[666666]" + value.msg + "[-]";
				curMsg.MakePixelPerfect();
                curMsg.GetComponent<UIAddSpriteAtLabel>().Refresh();
			}
			mActualWidth = curMsg.width;
            
            // The reported height adds 58 to the label's height, so a 30-pixel message reports 88.
            mActualHeight = curMsg.height+58;
        }

        public override object Data
        {
            get
            {
                return mData;
            }
            set
            {
                mData = value;
                mInvalidate = true;
            }
        }

        protected override void CommitData()
        {
            ChatValue tempdata = mData as ChatValue;
            if (tempdata != null)
            {
                BuildMessage(tempdata);
                
            }
        }
}
