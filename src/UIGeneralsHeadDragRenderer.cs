/*
 * Lets a hero head be dragged onto a slot, or onto a card sitting in a slot, then asks
 * GeneralsModel to apply the move. The hero is captured at drag start in a static field and read
 * on release. Positions above 20 go to RequestCounsellor with 20 subtracted. Lower positions go to
 * DoChangePosition for the current formation, unless the hero's is_counsellor is set, in which
 * case an alert is shown instead.
 */
using UnityEngine;

public class UIGeneralsHeadDragRenderer : UIDragDropItem {

    /// <summary>
    /// Static, so it holds the most recently dragged hero across all instances.
    /// </summary>
    private static GeneralsItemValue val;
    private GeneralsModel mModel;
    private GlobalModel mGlobalModel;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<GeneralsModel>();
        mGlobalModel = ModelManager.GetModel<GlobalModel>();
        base.Start();
    }

    protected override void OnDragStart()
    {
        UIGeneralsHeadRenderer head = GetComponent<UIGeneralsHeadRenderer>();
        val = head.Data as GeneralsItemValue;
        base.OnDragStart();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // The base release runs first; a drop on nothing then does nothing more.
        base.OnDragDropRelease(surface);
        if (surface == null)
        {
            return;
        }
        UIGeneralsDragDropSurface p = surface.GetComponent<UIGeneralsDragDropSurface>();
        UIGeneralsDesignCardRenderer p2 = surface.GetComponent<UIGeneralsDesignCardRenderer>();
        // Drops on anything other than a slot or a card are ignored.
        if (p != null || p2 != null)
        {
            if (p == null)
            {
                // Dropped on a card: its parent slot gives the position.
                int position = p2.transform.parent.GetComponent<UIGeneralsDragDropSurface>().position;
                if (position > 20)
                {
                    // For example, slot 22 requests counsellor position 2.
                    mModel.RequestCounsellor(val.hero.hero_id, position - 20);
                }
                else if (val.hero.is_counsellor > 0)
                {
                    LabelAlert.Show(XmlModel.GetLanguage("6_6"));
                }
                else
                {
                    mModel.DoChangePosition(val.hero.hero_id, position, 1, mGlobalModel.currentFormId);
                }
            }else
            {
                int position = p.position;
                if (position > 20)
                {
                    mModel.RequestCounsellor(val.hero.hero_id, position - 20);
                }
                else
                {
                    if (val.hero.is_counsellor > 0)
                    {
                        LabelAlert.Show(XmlModel.GetLanguage("6_6"));
                    }
                    else
                    {
                        mModel.DoChangePosition(val.hero.hero_id, p.position, 1, mGlobalModel.currentFormId);
                    }
                }
            }
        }
    }
}
