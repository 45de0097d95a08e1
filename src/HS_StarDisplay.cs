/*
 * Reads a level number from a sibling label and tints up to three star images from that level's
 * saved star score.
 */
using UnityEngine;
using UnityEngine.UI;

public class HS_StarDisplay : MonoBehaviour
{
    public int levelText;
    public Image[] stars = new Image[3];

    public void UpdateDisplay()
    {
        // TryParse leaves levelText at 0 when the label is not a number.
        int.TryParse(transform.parent.GetChild(0).GetComponent<Text>().text, out levelText);
        ApplyHighScoreStars();
    }

    public void ApplyHighScoreStars()
    {
        int starScore = LevelManager.s.scoreManager.playerSave.GetHeartStarScore(levelText);
        // A level with no stars hides the whole display.
        if (starScore <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        Color starColor;
        // Only a full score of 3 turns gold, and the loop expects at most 3 stars.
        if (starScore == 3)
            starColor = Color.yellow;
        else
            starColor = Color.white;

        for (int i = 0; i < starScore; i++)
        {
            stars[i].color = starColor;
        }
    }

}
