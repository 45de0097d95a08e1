/*
 * Switches between three shop tabs, the first three children of upgradeHolder, by hiding the
 * current one and showing tab i.
 */
using UnityEngine;

public class ShopTabHolder : MonoBehaviour {
    int currentTab;
    GameObject[] tabs;
    public Transform upgradeHolder;

	// Use this for initialization
	void Start () {
        GameObject stuff = upgradeHolder.GetChild(0).gameObject;
        GameObject upgrades = upgradeHolder.GetChild(1).gameObject;
        GameObject itemHolder = upgradeHolder.GetChild(2).gameObject;

        tabs = new GameObject[3]{ stuff, upgrades, itemHolder };
	}

    /// <summary>
    /// i must be 0 to 2, and Start must have run to fill tabs.
    /// </summary>
    public void SwitchTab(int i)
    {
        tabs[currentTab].SetActive(false);
        tabs[i].SetActive(true);
        currentTab = i;
    }
}
