/*
 * Keeps the first instance in a static field and hides its own object at start and on click.
 */
using UnityEngine;using UnityEngine.UI;

public class DescriptionsManager : MonoBehaviour {

	public static DescriptionsManager s;

	public Text descriptive;

	// Use this for initialization
	void Awake () {
		// Later instances leave the field unchanged.
		if (s == null) {
			s = this;
		}
	}
	
	void Start () {
        gameObject.SetActive(false);

    }
	void Update () {
	
	}

	public void OnClick() {
		gameObject.SetActive (false);
	}

}
