using UnityEngine;
using UnityEngine.UI;

public class StarDisplayUpdater : MonoBehaviour
{

    Text stars;

	// Use this for initialization
	void Start ()
	{
	    stars = GetComponent<Text>();	
	}
	
	// Update is called once per frame
	void Update () {
      stars.text = PlayerPrefs.GetInt("Star").ToString();
	}
}
