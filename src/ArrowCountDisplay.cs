using UnityEngine;

/// <summary>
/// Counts the arrows: each shot spends one of the saved bundles.
/// </summary>
public class ArrowCountDisplay : MonoBehaviour {

    public static ArrowCountDisplay s;

    void Awake () {
        s = this;
    }

    public bool AreRecallsLeft () {
        return SaveSystem.s.GetBundles() > 0;
    }

    public void ReduceArrows () {
        SaveSystem.s.IncreaseBundles(-1);
        ArrowsLeftTextGUI.s.UpdateInGameBundlesOfArrows();
    }

    /// <summary>
    /// True while the arrow on the bow has not been shot.
    /// </summary>
    public bool IsNewArrow () {
        return !GameManager.s.Player._bow.fired;
    }
}
