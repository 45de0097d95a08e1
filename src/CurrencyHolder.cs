using UnityEngine;
using UnityEngine.UI;

public class CurrencyHolder : MonoBehaviour {

	// Use this for initialization
	public Text hearts;
	public Text coins;
	// Update is called once per frame
	void Update () {
		
	}
}
