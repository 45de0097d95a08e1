using UnityEngine;

/// <summary>
/// The shoot button, hidden once a shot is fired and shown again for the next build phase. Its
/// parent panel shows only once every unused rune has been placed.
/// </summary>
public class FireButton : MonoBehaviour {

    public static FireButton s;

    void Awake () {
        s = this;
    }

    void Start () {
        GameManager.s.onShoot += DeActivate;
        GameManager.s.onBuildPhase += Activate;
    }

    public void Activate () {
        gameObject.SetActive(true);
    }

    public void DeActivate () {
        gameObject.SetActive(false);
    }

    public void SetFireButton () {
        transform.parent.gameObject.SetActive(!AbilityHolder.s.AreRunesAvailable());
    }
}
