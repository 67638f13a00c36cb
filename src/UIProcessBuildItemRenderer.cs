/*
 * Draws one row of the process list from either of two data types. For a FreeBuildActionListValue,
 * type codes 1 to 6 pick a localized name and a remaining/maximum counter, and the icon sprite is
 * "process" plus the type. For a BuildingValue, the name and icon come from the XmlBuild entry for
 * its bid, and the level comes from clv. Clicking anywhere on the row sends "ClickUpgrapBuild"
 * with the row data to the list's event handler.
 */
using UnityEngine;

public class UIProcessBuildItemRenderer : UIItemRenderer
{
    private UILabel mLblName;
    private UILabel mLblLevel;
    private UISprite mSpHead;


    protected override void Start()
    {
        mLblLevel = UnityHelper.GetLabel(transform, "show");
        mLblName = UnityHelper.GetLabel(transform, "name");
        mSpHead = UnityHelper.GetSprite(transform, "head");

        UIEventListener.Get(gameObject).onClick = ClickBuildUp;

        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            if (mData is FreeBuildActionListValue)
            {
                FreeBuildActionListValue freeActionValue = mData as FreeBuildActionListValue;

                switch (freeActionValue.type)
                {
                    case 1:
                        mLblName.text = XmlModel.GetLanguage("city_order");
                        // Type 1 reads the order counts from the global user rather than from the
                        // row. A non-positive count is shown as red "0/max", and other counts are
                        // shown in white.
                        mLblLevel.text = GlobalModel.GetUser().orders <= 0 ? "[ff0000]0/" + GlobalModel.GetUser().orders_max + "[-]" : "[ffffff]" + GlobalModel.GetUser().orders + "/" + GlobalModel.GetUser().orders_max + "[-]";
                        break;
                    case 2:
                        mLblName.text = XmlModel.GetLanguage("city_yewai");
                        // Remaining is max minus cur, e.g. max 5 and cur 2 give white "3/5", while
                        // cur 5 gives red "0/5". Types 4, 5 and 6 use the same rule.
                        mLblLevel.text = (freeActionValue.max - freeActionValue.cur) <= 0 ? "[ff0000]0/" + freeActionValue.max + "[-]" : "[ffffff]" + (freeActionValue.max - freeActionValue.cur) + "/" + freeActionValue.max + "[-]";
                        break;
                    case 3:
                        mLblName.text = XmlModel.GetLanguage("city_jingji");
                        // Type 3 shows cur itself as the remaining count.
                        mLblLevel.text = freeActionValue.cur <= 0 ? "[ff0000]0/" + freeActionValue.max + "[-]" : "[ffffff]" + freeActionValue.cur + "/" + freeActionValue.max + "[-]";
                        break;
                    case 4:
                        mLblName.text = XmlModel.GetLanguage("city_ling");
                        mLblLevel.text = (freeActionValue.max - freeActionValue.cur) <= 0 ? "[ff0000]0/" + freeActionValue.max + "[-]" : "[ffffff]" + (freeActionValue.max - freeActionValue.cur) + "/" + freeActionValue.max + "[-]";
                        break;
                    case 5:
                        mLblName.text = XmlModel.GetLanguage("city_lianjin");
                        mLblLevel.text = (freeActionValue.max - freeActionValue.cur) <= 0 ? "[ff0000]0/" + freeActionValue.max + "[-]" : "[ffffff]" + (freeActionValue.max - freeActionValue.cur) + "/" + freeActionValue.max + "[-]";
                        break;
                    case 6:
                        mLblName.text = XmlModel.GetLanguage("city_bao");
                        mLblLevel.text = (freeActionValue.max - freeActionValue.cur) <= 0 ? "[ff0000]0/" + freeActionValue.max + "[-]" : "[ffffff]" + (freeActionValue.max - freeActionValue.cur) + "/" + freeActionValue.max + "[-]";
                        break;
                    default:
                        break;
                }

                // The icon is set for every type, including codes outside 1 to 6, whose labels
                // keep their earlier text.
                mSpHead.spriteName = "process" + freeActionValue.type;
            }
            else if (mData is BuildingValue)
            {
                BuildingValue buildValue = mData as BuildingValue;
                // The static building entry is looked up by the building's bid.
                XmlBuild build = XmlModel.Get<XmlBuild>(buildValue.bid);

                mLblName.text = build.name;
                mLblLevel.text = "Lv." + buildValue.clv;
                mSpHead.spriteName = build.menu_skin;
            }
        }
    }

    private void ClickBuildUp(GameObject go)
    {
        if (eventHandler != null)
            eventHandler.Invoke("ClickUpgrapBuild", mData);
    }
}
