/*
 * Shows the button when the goal is hit and hides it at start and on reset. A click plays the
 * finish sound and completes the level.
 */
using UnityEngine;

public class CompleteLevelButton : MonoBehaviour {
	public AudioClip finishLevelAudio;

	void Start(){
		GameManager.s.onResetMeta += OnReset;
		GameManager.s.onGoalHit += OnGoalHit;
		OnReset ();
	}

	void Update () {
		
	}

	public void OpenStarMenu(){
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (finishLevelAudio);
		LevelManager.s.CompleteLevel ();
	}

	public void OnReset(){
		gameObject.SetActive (false);
	}

	public void OnGoalHit(){
		gameObject.SetActive (true);
	}
}
