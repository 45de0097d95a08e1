using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//used to unlock levels and display the correct number
public class LockTile : MonoBehaviour {

    public Sprite blankTile;
    public Text levelNumber;
    int levelGroup;
    public AudioClip buttonSound;
    int levelToLoad;

    //on awake we need to set which level this object is and what group of levels its in
    void Awake() {
        SetTileLevelID();
        CheckIfUnlocked();
        UpdateChildrenDisplays();
    }

    //sets the level text label 
    void SetTileLevelID() {

        // The group comes from the grandparent's sibling index. With 10 levels per section, the
        // third tile of group 2 gets 2*10 + 2 + 1 = 23.
        levelGroup = transform.parent.parent.GetSiblingIndex();

        levelGroup *= LevelManager.s.levelsPerSection;
        levelNumber.text = (transform.GetSiblingIndex() + 1 + levelGroup).ToString();
        levelToLoad = int.Parse(levelNumber.text);

        levelNumber.gameObject.SetActive(false);
    }

    //if the previous prefs has been set then this can be unlocked so it unlocks the tile
    void CheckIfUnlocked() {
            // Level 1 is always open; any other level opens once a "Star" key exists for the level
            // before it. Locked tiles keep their sprite and a hidden number.
            if (levelToLoad == 1 || PlayerPrefs.HasKey("Star" + (levelToLoad - 1)))
            {
                    levelNumber.gameObject.SetActive(true);
                   GetComponent<Image>().sprite = blankTile;
            }
    }

    /// <summary>
    /// Child 1 must carry HS_StarDisplay and child 2 LevelHeartDisplay. They read the level from the
    /// tile's first child label, so this must run after the label is set.
    /// </summary>
    void UpdateChildrenDisplays()
    {
        transform.GetChild(1).GetComponent<HS_StarDisplay>().UpdateDisplay();
        transform.GetChild(2).GetComponent<LevelHeartDisplay>().UpdateDisplay();
    }

	//called on button click
    public void LoadLevel()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonSound);
        print(levelToLoad + "ATTEMPTING TO LOAD");
        Load();
    }

    /// <summary>
    /// The load index is one above the level number, so level 23 loads index 24.
    /// </summary>
    void Load() {
	    LevelManager.s.LoadLevelByIndex(levelToLoad + 1);
    }
}
