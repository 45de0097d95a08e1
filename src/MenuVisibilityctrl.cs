using UnityEngine;

/// <summary>
/// A menu that hides when its invisible background is clicked.
/// </summary>
public class MenuVisibilityctrl : MonoBehaviour {

    public InvisibleBGCtrl background;

    void Awake () {
        background.setParentCtrl(this);
    }

    public void hide () {
        gameObject.SetActive(false);
    }
}
