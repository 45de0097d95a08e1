using UnityEngine;

/// <summary>
/// A balloon that a heart shot pops.
/// </summary>
public class PickUp : MonoBehaviour {

    public void PopBalloon () {
        Destroy(gameObject);
    }
}
