/*
 * Fills the score screen's level number, current score and high score from LevelManager when it
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

//gets and displays the Score

public class StarMenuScoreGUI : MonoBehaviour {

	public Text lvlNumber;
    public Text HighScore;
    public Text Score;
    public Text bundlesEarned;

	// Use this for initialization
	void Start () {

		SetLvlNumber();
        SetCurrentLevelScore();
        SetHighScore();
		

	}

	void SetLvlNumber() {

		lvlNumber.text = LevelManager.s.GetLevelString(LevelManager.s.CurrentLevelPlaying);
	}

    void SetHighScore() {
        HighScore.text = LevelManager.s.scoreManager.playerSave.GetHighScore().ToString();
    }

    void SetCurrentLevelScore () {
        Score.text = LevelManager.s.scoreManager.GetLevelScore().ToString();
    }
}
