/*
 * Drives the expedition screen's bottom-right controls. The toggle shows or hides the Black
 * object. The City button raises "backToCity" through the public handler for the owner to handle.
 */
using UnityEngine;

/// <summary>
/// 征战系统右下角按钮切换
/// </summary>
public class ExpeditionBottomRightController : UIAutoCommitBehaviour
{
    /// <summary>
    /// Must be assigned before the City button is clicked, because OnClickCity calls it directly.
    /// </summary>
    public TypeEventHandler handler;

	protected override void Start()
	{
        toggle = UnityHelper.GetObject(transform, "Toggle");
        UIEventListener.Get(toggle).onClick = OnClickToggle;
        black = UnityHelper.GetObject(transform, "Black");	
        mBtnCity = UnityHelper.GetButton(transform, "RightNavigations/City");
        EventDelegate.Add(mBtnCity.onClick, OnClickCity);
        base.Start();
        // Commits once right after setup.
        InvalidNow();
	}

    private GameObject toggle;
    private GameObject black;
    private UIButton mBtnCity;
    /// <summary>
    /// Mirrors Black's active state. It starts false, so the first toggle click activates Black.
    /// </summary>
    private bool blackState;

    /// <summary>
    /// 切换显隐状态
    /// </summary>
    /// <param name="go"></param>
    private void OnClickToggle(GameObject go)
    {
        if (blackState)
        {
            blackState = false;
            black.SetActive(blackState);
        }
        else
        {
            blackState = true;
            black.SetActive(blackState);            
        }
    }

    /// <summary>
    /// 跳回主城
    /// </summary>
    private void OnClickCity()
    {
        handler("backToCity", null);
    }

    public void OnDestroy()
    {
    }

    protected override void CommitData()
    {
    }
}
