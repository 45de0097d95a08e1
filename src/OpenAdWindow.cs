/*
 * Shows the assigned ad window when Open is called.
 */
using UnityEngine;


public class OpenAdWindow : MonoBehaviour {

    public GameObject adWindow;

	void Start () {
	
	}

    public void Open()
    {
        adWindow.SetActive(true);
    }
}
