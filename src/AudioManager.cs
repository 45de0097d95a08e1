using UnityEngine;

public class AudioManager : MonoBehaviour {

	/// <summary>
	/// Persists across scene loads instead of being recreated with each scene.
	/// </summary>
	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	void Update () {
		
	}
}
