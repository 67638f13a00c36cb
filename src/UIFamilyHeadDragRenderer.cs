/*
 * Dropping a dragged member head onto a slot asks the family model to move that member there.
 * OnDragStart stores the dragged item's data in a static field, and OnDragDropRelease later reads
 * it, so a release has something to send only after a start has run.
 */
using UnityEngine;

public class UIFamilyHeadDragRenderer : UIDragDropItem
{
    /// <summary>
    /// This field is static, so every instance shares it. It holds the member captured by the most
    /// recent drag start.
    /// </summary>
    private static BattleTeamMemberListValue val;

    private FamilyModel mModel;

    protected override void Start()
    {
        this.mModel = ModelManager.GetModel<FamilyModel>();
        base.Start();
    }

    protected override void OnDragStart()
    {
        UIFamilyTianxiaHeadItemRenderer headItem = base.GetComponent<UIFamilyTianxiaHeadItemRenderer>();
        val = headItem.Data as BattleTeamMemberListValue;
        base.OnDragStart();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        UIGeneralsDragDropSurface component = surface.GetComponent<UIGeneralsDragDropSurface>();
        UIFamilyDesignCardRenderer component2 = surface.GetComponent<UIFamilyDesignCardRenderer>();
        if (component != null || component2 != null)
        {
            if (component == null)
            {
                // A design card has no position of its own, so the slot number is read from the
                // drag-drop surface on the card's parent.
                int num = component2.transform.parent.GetComponent<UIGeneralsDragDropSurface>().position;
                this.mModel.RequestTianxiaChangePos(val.User_id, num, 3);
            }
            else
            {
                int position = component.position;
                this.mModel.RequestTianxiaChangePos(val.User_id, position, 3);
            }
        }
    }
}
