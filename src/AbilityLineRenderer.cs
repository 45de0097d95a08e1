using UnityEngine;

/// <summary>
/// The line from the finger to the arrow while an ability is being aimed.
/// </summary>
public class AbilityLineRenderer : MonoBehaviour {

    public static AbilityLineRenderer s;

    LineRenderer line;

    void Awake () {
        s = this;
        line = GetComponent<LineRenderer>();
    }

    public void DrawLineToArrow (Vector2 touch, Vector2 arrow) {
        line.positionCount = 2;
        line.SetPosition(0, touch);
        line.SetPosition(1, arrow);
    }

    public void DeActivateLine () {
        line.positionCount = 0;
    }
}
