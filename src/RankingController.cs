/*
 * Ranking window that hides its tab bar, sets the localized title, and forwards InitView and
 * OnDestroy through CallMethod.
 */
using UnityEngine;

public class RankingController : Window
{
    protected override void InitView()
    {
        HideTab();
        title = XmlModel.GetLanguage("ranking_title");
        CallMethod("InitView", null);
    }

    protected override void OnDestroy()
    {
        CallMethod("OnDestroy", null);
    }
}
