/// <summary>
/// Shows one team member slot from a BattleTeamMemberListValue: an avatar sprite with its backing,
/// and a nickname. An AvatarID of 0 hides both head and backing, and an empty Nickname hides the
/// name label, so a slot with neither shows nothing.
/// </summary>
public class UIFamilyTianxiaHeadItemRenderer : UIItemRenderer
{
        private UISprite mSprHead;
        private UILabel mLblName;
        private UISprite mSprBack;

        protected override void Start()
        {
            mSprHead = UnityHelper.GetSprite(transform, "Head");
            mLblName = UnityHelper.GetLabel(transform, "Name");
            mSprBack = UnityHelper.GetSprite(transform, "Back");
            base.Start();
        }

        protected override void CommitData()
        {
            if (mData != null)
            {
                BattleTeamMemberListValue data = mData as BattleTeamMemberListValue;

                if (data.AvatarID != 0)
                {
                    mSprHead.gameObject.SetActive(true);
                    // Sprite names are "h" followed by the id, so avatar 12 uses "h12".
                    mSprHead.spriteName = "h" + data.AvatarID.ToString();
                    mSprBack.gameObject.SetActive(true); 
                }
                else
                {
                    mSprHead.gameObject.SetActive(false);  
                    mSprBack.gameObject.SetActive(false); 
                }

                if (data.Nickname != string.Empty)
                {
                    mLblName.text = data.Nickname;
                    mLblName.gameObject.SetActive(true);
                }
                else
                {
                    mLblName.gameObject.SetActive(false);
                }
            }
        }
}
