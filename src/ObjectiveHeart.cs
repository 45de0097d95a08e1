using System.Collections.Generic;
using UnityEngine;

public class ObjectiveHeart : MonoBehaviour {

    public static ObjectiveHeart s;
    bool objectiveAchieved;
    public static List<ObjectiveHeart> objectives = new List<ObjectiveHeart>();

    /// <summary>
    /// True only when every registered heart is collected, and also true when none are registered.
    /// </summary>
    public static bool ObjectiveAchieved
    {
        get
        {
            for (int i = 0; i < objectives.Count; i++)
            {
                print(objectives[i].objectiveAchieved + " WHY ");
                if (!objectives[i].objectiveAchieved)
                    return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Every heart clears the shared list in Awake, so registration waits until Start, after the
    /// other Awakes have cleared it.
    /// </summary>
    private void Awake()
    {
        objectives.Clear();
    }

    // Use this for initialization
    void Start () {
        if (s == null)
            s = this;
        objectives.Add(this);


        GameManager.s.onBuildPhase += ResetObjective;
	}

    // A heart leaves the shared list with its level, so a level without hearts finds it empty.
    void OnDestroy() {
        objectives.Remove(this);
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Runs on each build phase and re-shows the heart as not yet collected.
    /// </summary>
    void ResetObjective() {
        gameObject.SetActive(true);
        objectiveAchieved = false;
    }

    void GetObjective() {
        objectiveAchieved = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A HeartShot collider marks the heart achieved and hides it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("HeartShot"))
            GetObjective();
    }
}
