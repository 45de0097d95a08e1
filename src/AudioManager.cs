/*
 * Keeps one AudioManager alive across scene loads, destroying later duplicates.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	static AudioManager s;

	void Start () {
		if (s != null) {
			Destroy (gameObject);
			return;
		}
		s = this;
		DontDestroyOnLoad (gameObject);
	}

	void Update () {
		
	}
}
