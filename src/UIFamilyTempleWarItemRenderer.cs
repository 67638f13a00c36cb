/*
 * Renders one family in the temple war list with its name and box count, striped by index. The war
 * button plays the click sound and raises "sayWar" with the family's value rather than the
 * wrapping data object.
 */
using UnityEngine;

public class UIFamilyTempleWarItemRenderer : UIItemRenderer
{
    private UILabel mLblName;

    private UILabel num;

    private UILabel war;

    private UISprite mSprBack;

    private UIButton mBtnWar;

    protected override void Start()
    {
        this.mLblName = UnityHelper.GetLabel(base.transform, "Name");
        this.num = UnityHelper.GetLabel(base.transform, "Num");
        this.war = UnityHelper.GetLabel(base.transform, "Btn_war/Label");
        // The button caption is set only once here; CommitData never changes it.
        this.war.text = XmlModel.GetLanguage("family_cityDeclareWar");
        this.mSprBack = UnityHelper.GetSprite(base.transform, "BackGround");
        this.mBtnWar = UnityHelper.GetButton(base.transform, "Btn_war");
        EventDelegate.Add(this.mBtnWar.onClick, new EventDelegate.Callback(this.OnClickWar));
        base.Start();
    }

    private void OnClickWar()
    {
        AudioManager.PlayButtonSound();
        base.eventHandler.Invoke("sayWar", (this.mData as TempleCanWarFamilyData).value);
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindFV = mData as TempleCanWarFamilyData;
            this.mLblName.text = bindFV.value.Name;
            this.num.text = bindFV.value.BoxNum.ToString();
            if (bindFV.index % 2 == 0)
            {
                this.mSprBack.gameObject.SetActive(false);
            }
            else
            {
                this.mSprBack.gameObject.SetActive(true);
            }
        }
    }
}
