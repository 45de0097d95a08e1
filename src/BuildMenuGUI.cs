/*
 * Shows and hides a build menu: PlaceBuildMenuGUI converts a world point to screen coordinates and
 * moves the menu there before activating it, while DisableMenu and EnableMenu toggle its
 * GameObject and the active flag.
 */
using UnityEngine;

public class BuildMenuGUI : MonoBehaviour {
    public bool placeable;

    bool buildMenuActive;

    BuildMenuGUI s;

	// Use this for initialization
	void Start () {
        if (s == null)
        {
            s = this;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void PlaceBuildMenuGUI(Vector3 touchPos)
    {
        placeable = false;
        buildMenuActive = true;
        print("Build Menu Placed");
        // The screen point keeps the camera depth in z, so z is cleared before it is used as a
        // position.
        touchPos = Camera.main.WorldToScreenPoint(touchPos);
        touchPos.z = 0;
        transform.position = touchPos;

        this.gameObject.SetActive(true);
    }
    public void DisableMenu()
    {
        buildMenuActive = false;
        //This is for testing
        print("Build menu disabled");
        this.gameObject.SetActive(false);
    }
    public void EnableMenu()
    {
        buildMenuActive = true;
        this.gameObject.SetActive(true);
    }
    
}
