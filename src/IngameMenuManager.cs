/*
 * Forwards in-game button presses to the game and level managers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameMenuManager : MonoBehaviour {
    public static IngameMenuManager s;
	
	void Start () {

		// The first instance to start keeps the static reference.
		if(s == null)
			s = this;
	}

    public void Shoot() {
        GameManager.s.onShoot();
    }

    public void ReloadLevel() {
        print("ATTEMPTTING TO RELOADDD");

        // The unbraced if still governs the reset call below the blank line.
        if (!ArrowCountDisplay.s.IsNewArrow())
       
            LevelManager.s.ResetLevel();
    }

    public void EndFirePhase() {

    }

    public void LoadLevelSelection() {
        LevelManager.s.LoadLevelSelectionScreen();    
    }
}
