using UnityEngine;

public class NewUpgradeAlert : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (LevelManager.s.newUpgradesAvailable)
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
