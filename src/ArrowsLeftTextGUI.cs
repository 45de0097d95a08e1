using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The label with the bundles of arrows left.
/// </summary>
public class ArrowsLeftTextGUI : MonoBehaviour {

    public static ArrowsLeftTextGUI s;

    void Awake () {
        s = this;
    }

    void Start () {
        UpdateInGameBundlesOfArrows();
    }

    public void UpdateInGameBundlesOfArrows () {
        GetComponent<Text>().text = SaveSystem.s.GetBundles().ToString();
    }
}
