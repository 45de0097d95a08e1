using UnityEngine;

/// <summary>
/// Scores the level being played: a star for the goal, one for every heart collected and one for needing no
/// more arrows than the bow holds, 1000 points a star. The star menu, once the level is gone, reads the run
/// scored last.
/// </summary>
public class ScoreManager : MonoBehaviour {

    public SaveSystem playerSave;

    int stars;

    public int CalcStars () {
        if (GameManager.s != null)
        {
            stars = 0;
            if (Goal.s.hit)
            {
                stars = 1;
                if (ObjectiveHeart.ObjectiveAchieved)
                    stars++;
                if (GameManager.s.Player._bow.arrowsAvailable >= 0)
                    stars++;
            }
        }
        return stars;
    }

    public int GetLevelScore () {
        return CalcStars() * 1000;
    }
}
