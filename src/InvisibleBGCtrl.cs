/*
 * Hides its parent menu when this background area is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InvisibleBGCtrl : MonoBehaviour , IPointerClickHandler
{
    private MenuVisibilityctrl _parentCtrl;
    /// <summary>
    /// This must be called before any click reaches OnPointerClick.
    /// </summary>
    public void setParentCtrl(MenuVisibilityctrl ctrl)
    {
        _parentCtrl = ctrl;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        _parentCtrl.hide();
    }
}
