/*
 * Marks a drop slot by its number and the card GameObject it holds.
 */
using UnityEngine;

public class UIGeneralsDragDropSurface : UIItemRenderer {
   public GameObject itemRenderer;
   public int position;
}
