/*
 * Draws one material slot from a '_'-separated entry: field 1 is the material id and field 2 the
 * required count. The owned amount comes from AlchemyModel.
 */
using UnityEngine;

public class UIAlchemyMedicineItemItemRenderer : UIItemRenderer
{
    private UISprite mSprIcon;
    private UISprite mSprBord;
    private UILabel mLblNum;
    private UILabel mLblName;
    private AlchemyModel mModel;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<AlchemyModel>();
        mSprIcon = UnityHelper.GetSprite(transform, "icon");
        mSprBord = UnityHelper.GetSprite(transform, "bord");
        mLblNum = UnityHelper.GetLabel(transform, "Num");
        mLblName = UnityHelper.GetLabel(transform, "Name");
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            string msg = mData.ToString();
            // An empty string marks an unused slot, so the border is hidden and every field is
            // blanked.
            if (msg != string.Empty)
            {
                mSprBord.gameObject.SetActive(true);

                string[] arr = msg.Split('_');
                XmlAlchemyMaterial xml = XmlModel.Get<XmlAlchemyMaterial>(int.Parse(arr[1]));
                mSprIcon.spriteName = xml.item_icon.ToString();
                mLblName.text = xml.item_name;

                int myNum = mModel.GetMaterialNum(int.Parse(arr[1]));
                int needNum = int.Parse(arr[2]);
                string color = string.Empty;
                // Uses NGUI color tags, with "[-]" closing the tag. For example, owning 5 of a
                // required 3 gives "[00ff00]5[-]/3" in green; owning 1 turns the number red.
                if (myNum >= needNum)
                {
                    color = "[00ff00]";
                }
                else
                {
                    color = "[ff0000]";
                }
                mLblNum.text = color + myNum + "[-]/" + needNum;
            }
            else
            {
                mSprBord.gameObject.SetActive(false);
                mSprIcon.spriteName = string.Empty;
                mLblName.text = string.Empty;
                mLblNum.text = string.Empty;
            }
        }
    }
}
