using UnityEngine;

/// <summary>
/// The menu offered when the bundles run out. Hidden after Awake registers s, like DescriptionsManager.
/// </summary>
public class BuyRefillMenu : MonoBehaviour {

    public static BuyRefillMenu s;

    void Awake () {
        s = this;
    }

    void Start () {
        GameManager.s.onOutOfBundles += Open;
        gameObject.SetActive(false);
    }

    void Open () {
        gameObject.SetActive(true);
    }
}
