/// <summary>
/// Shows one joined family in a list from a BattleTeamJoinListData: the name, level and player
/// count come from its value, and the background depends on the row index in the wrapper.
/// </summary>
public class UIFamilyTianxiaJoinerItemRenderer : UIItemRenderer
{
        private UILabel mLblName;
        private UILabel mLblLevel;
        private UILabel mLblNum;
        private UISprite mSprBack;
        protected override void Start()
        {

            mLblName = UnityHelper.GetLabel(transform, "Name");
            mLblLevel = UnityHelper.GetLabel(transform, "Level");
            mLblNum = UnityHelper.GetLabel(transform, "Num");
            mSprBack = UnityHelper.GetSprite(transform, "BackGround");
            base.Start();
        }

        protected override void CommitData()
        {
            if (mData != null)
            {
                BattleTeamJoinListData data = mData as BattleTeamJoinListData;

                mLblName.text = data.value.FamilyName;
                mLblLevel.text = data.value.FamilyLevel.ToString();
                mLblNum.text = data.value.FamilyPlayer.ToString();

                // Indexes up to 3 use "orange" plus the index, such as "orange1". Above 3, odd
                // rows show "panel2" and even rows hide the background, so row 4 is plain and row
                // 5 is striped.
                if (data.index > 3)
                {
                    if (data.index % 2 == 0)
                    {
                        mSprBack.gameObject.SetActive(false);

                    }
                    else
                    {
                        mSprBack.gameObject.SetActive(true);
                        mSprBack.spriteName = "panel2";
                    }
                }
                else
                {
                    mSprBack.gameObject.SetActive(true);
                    mSprBack.spriteName = "orange"+ data.index.ToString();
                }
            }
        }
}
