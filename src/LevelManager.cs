using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using XmlLanguage;

/// <summary>
/// The one persistent manager, made by StartLevelManager. Scene 0 is the main menu, 1 the level selection and
/// level n is scene n + 1. It unlocks the runes and pillars of the levels reached and saves completed levels.
/// </summary>
public class LevelManager : MonoBehaviour {

    public static LevelManager s;

    public int levelsPerSection = 5;
    public string FIRSTRUN = "FirstRun";
    public bool newUpgradesAvailable;
    public ScoreManager scoreManager;

    public int CurrentLevelPlaying { get; private set; }

    void Awake () {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Level 1 is reached, and every level whose previous level has stars, as on the level tiles.
    /// </summary>
    public void UnlockRunesAndPillars () {
        newUpgradesAvailable = false;
        for (int level = 1; level == 1 || PlayerPrefs.HasKey("Star" + (level - 1)); level++)
        {
            List<string> upgrades = new List<string>();
            foreach (Rune rune in XMLAbilityManager.s.GetRunesForLevel(level - 1))
                upgrades.Add(rune.ToString());
            foreach (Pillars pillar in XMLPillarManager.s.GetPillarsForLevel(level - 1))
                upgrades.Add(pillar.ToString());

            foreach (string upgrade in upgrades)
            {
                if (PlayerPrefs.GetInt(upgrade + SaveSystem.s.usagesAddon) == 0)
                {
                    PlayerPrefs.SetInt(upgrade + SaveSystem.s.usagesAddon, 1);
                    newUpgradesAvailable = true;
                }
            }
        }
    }

    public void LoadLevelByIndex (int index) {
        CurrentLevelPlaying = index - 1;
        SceneManager.LoadScene(index);
    }

    public void LoadMainMenu () {
        SceneManager.LoadScene(0);
    }

    public void LoadLevelSelectionScreen () {
        SceneManager.LoadScene(1);
    }

    public void ResetLevel () {
        LoadLevelByIndex(CurrentLevelPlaying + 1);
    }

    /// <summary>
    /// Saves the run's stars when they beat the saved ones, keeping the "Star" total in step (a "Star" key for
    /// the level opens the next one), saves a better high score and shows the star menu.
    /// </summary>
    public void CompleteLevel () {
        int stars = scoreManager.CalcStars();
        int score = scoreManager.GetLevelScore();
        string level = CurrentLevelPlaying.ToString();

        if (stars > PlayerPrefs.GetInt("Star" + level))
        {
            PlayerPrefs.SetInt("Star", PlayerPrefs.GetInt("Star") + stars - PlayerPrefs.GetInt("Star" + level));
            PlayerPrefs.SetInt("Star" + level, stars);
        }
        if (score > PlayerPrefs.GetInt("HighScore" + level))
            PlayerPrefs.SetInt("HighScore" + level, score);

        SceneManager.LoadScene("StarMenu");
    }

    public string GetLevelString (int level) {
        return "Level " + level;
    }
}
