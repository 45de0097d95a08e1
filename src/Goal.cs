using UnityEngine;

/// <summary>
/// The target of a level. The first arrow to reach it raises onGoalHit; a new build phase clears it.
/// </summary>
public class Goal : MonoBehaviour {

    public static Goal s;
    public bool hit;

    void Awake () {
        s = this;
    }

    void Start () {
        GameManager.s.onBuildPhase += ResetGoal;
    }

    void ResetGoal () {
        hit = false;
    }

    void OnTriggerEnter2D (Collider2D col) {
        if (col.CompareTag("Arrow") && !hit)
        {
            hit = true;
            GameManager.s.onGoalHit();
        }
    }
}
