using UnityEngine;

/// <summary>
/// The shoot button. Its parent panel shows only once every unused rune has been placed.
/// </summary>
public class FireButton : MonoBehaviour {

    public static FireButton s;

    void Awake () {
        s = this;
    }

    public void SetFireButton () {
        transform.parent.gameObject.SetActive(!AbilityHolder.s.AreRunesAvailable());
    }
}
