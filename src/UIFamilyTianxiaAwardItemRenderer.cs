/// <summary>
/// Shows one row of a reward list from a BattleTeamAwardListData: the member's nickname, their
/// count, and a give button with a localized label. Pressing the button plays the button sound and
/// sends "clickGive" with the wrapped value to eventHandler.
/// </summary>
public class UIFamilyTianxiaAwardItemRenderer : UIItemRenderer
{
        private UILabel mLblName;
        private UILabel mLblNum;
        private UILabel mLblGive;
        private UIButton mBtnGive;
        private UISprite mSprBack;

        protected override void Start()
        {
            mLblName = UnityHelper.GetLabel(transform, "Name");
            mLblNum = UnityHelper.GetLabel(transform, "Num");
            mLblGive = UnityHelper.GetLabel(transform, "Btn_give/Label");
            mLblGive.text = XmlModel.GetLanguage("family_tianxiaPackageGive");

            mBtnGive = UnityHelper.GetButton(transform, "Btn_give");
            EventDelegate.Add(mBtnGive.onClick,OnClickGive);

            mSprBack = UnityHelper.GetSprite(transform, "BackGround");
            base.Start();
        }
        private void OnClickGive()
        {
            AudioManager.PlayButtonSound();

            BattleTeamAwardListData data = mData as BattleTeamAwardListData;

            // The handler receives data.value rather than the BattleTeamAwardListData wrapper.
            eventHandler("clickGive", data.value);

        }
        protected override void CommitData()
        {
            if (mData != null)
            {
                BattleTeamAwardListData data = mData as BattleTeamAwardListData;
                mLblName.text = data.value.Nickname;
                mLblNum.text = data.value.Num.ToString();

                // Indexes up to 3 get their own sprite, "orange" plus the index, so index 2 shows
                // "orange2". Above 3, odd rows show "panel2" and even rows hide the background, so
                // row 5 is striped and row 6 is plain.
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
                    mSprBack.spriteName = "orange"+data.index.ToString();
                }
            }
        }

        
}
