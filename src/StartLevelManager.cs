/*
 * Makes sure one LevelManager exists, spawning the prefab if none does, then unlocks runes and
 * pillars on every Awake.
 */
using UnityEngine;

public class StartLevelManager : MonoBehaviour {

    public GameObject levelManager;

    void Awake()
    {
        if (LevelManager.s == null)
        {
            print("run");
            LevelManager.s = Instantiate(levelManager).GetComponent<LevelManager>();
        }
        LevelManager.s.UnlockRunesAndPillars();
    }
}
