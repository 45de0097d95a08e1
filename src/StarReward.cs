/*
 * Shows star progress toward a section reward and lets the player claim it. Start and OnClick both
 * total the heart-star scores of the level in the label and the four before it, then compare the
 * sum with the goal; OnClick claims through GetReward when the goal is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarReward : MonoBehaviour {
    public Text level;
    public Text rewardText;
    public Text starProgressText;
    public GameObject rewardLocked;
    public GameObject arrows;
    // Use this for initialization
    void Start () {
        int starCount = 0;
        // Integer division: 10 levels per section gives 10 / 2 * 3 = 15, and 5 gives 2 * 3 = 6.
        int starGoal = LevelManager.s.levelsPerSection / 2 * 3;

        // Label 10 sums levels 10, 9, 8, 7 and 6.
        for (int i = int.Parse(level.text); i > int.Parse(level.text) - 5; i--)
        {
            starCount += SaveSystem.s.GetHeartStarScore(i);
        }
        starProgressText.text = starCount.ToString() + "/" + starGoal.ToString();

        if(starCount >= starGoal)
        {
            rewardLocked.SetActive(false);
        }
        // With no reward left, the whole panel hides.
        if (!SaveSystem.s.IsRewardAvailable(level.text))
        {
            print(level.text);
            arrows.SetActive(false);
            rewardText.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void GetReward()
    {
        if (SaveSystem.s.IsRewardAvailable(level.text))
        {
            SaveSystem.s.ProcessReward(5, level.text);
            arrows.SetActive(false);
            rewardText.gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        print("Attempted to gain bundles");

        int starCount = 0;
        int starGoal = LevelManager.s.levelsPerSection / 2 * 3;

        for (int i = int.Parse(level.text); i > int.Parse(level.text) - 5; i--)
        {
            starCount += SaveSystem.s.GetHeartStarScore(i);
        }

        if (starCount >= starGoal)
        {
            GetReward();
            this.gameObject.SetActive(false);
            print("Gained Bundles");
        }
    }
}
