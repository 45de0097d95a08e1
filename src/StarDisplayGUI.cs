using UnityEngine;
using UnityEngine.UI;

public class StarDisplayGUI : MonoBehaviour {
    //different scripts use different types of stars, for example in victory its orange star drawing, level selection is yellow forever
    //Highscores stars are different to actual ones in game so we need to have more flexibility
    public bool isHighScore;
    //collection of stars for easy accessibility
    public Image[] stars = new Image[3];
    /// <summary>
    /// High-score mode shows the saved stars or hides itself when there are none. Otherwise it
    /// shows the stars for the run just scored.
    /// </summary>
    void Start () {
        //if this is a highscore star being handled (in levelselection reload screen)
        if (isHighScore)
        {
            int starQuantity = LevelManager.s.scoreManager.playerSave.GetHeartStarScore();

            if (starQuantity > 0)
                ApplyHighScoreStars(starQuantity);
            else
                gameObject.SetActive(false);

        }
        else
            ApplyStars();
    }

    public void ApplyStars() {

        // Only the earned stars turn yellow; the rest keep their editor colour.
        for (int i = 0; i < LevelManager.s.scoreManager.CalcStars(); i++)
        {
            //make them yellow
            stars[i].color = Color.yellow;
        }
    }

    public void ApplyHighScoreStars(int starScore)
    {
        for (int i = 0; i < starScore; i++)
        {
            //make them yellow
            stars[i].color = Color.yellow;
        }
    }
}
