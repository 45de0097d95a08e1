/*
 * Drives the level selection screen's buttons, playing a clip on the main camera's AudioSource
 * before loading.
 */
using UnityEngine;



public class LevelSelectionGUIManager : MonoBehaviour
{
	public AudioClip mainMenu;
	public AudioClip loadLevel;
	public AudioClip tabButtons;
	AudioSource source;
    private int maxLevelGroup = 6;
	// Use this for initialization
	void Start()
	{   source = Camera.main.GetComponent<AudioSource>();

		// The first visit only stores the first-run key, and every later visit shows the banner.
		if (!PlayerPrefs.HasKey(LevelManager.s.FIRSTRUN))
		{
			PlayerPrefs.SetInt(LevelManager.s.FIRSTRUN, 1);
		}
		else
			AdManager.s.ShowBanner();

		
	}
    public Transform levelGroups;
    private void Update()
    {
        


    }
	//sound effects
	public void MainMenu()
	{
		source.clip = mainMenu;
		source.Play();
		LevelManager.s.LoadMainMenu();
	}

	public void Achievments()
	{
	}

	public void BuyFullVersion()
	{
	}
	public void LoadLevelBySceneNumber(string s)
	{
		source.clip = tabButtons;
		source.Play();
		// int.Parse throws if the button passes a non-numeric string.
		int index = int.Parse(s);
        LevelManager.s.LoadLevelByIndex(index);
	}
}
