/*
 * A rune button whose Text field doubles as its count. SetUnUsedRune shows it, sets its icon and
 * adds one. OnClick queues the rune with AbilityManager and takes one away.
 */
using UnityEngine.UI;
using UnityEngine;

public class UnusedAbilityRune : MonoBehaviour
{
	public Image runeImage;
	public Text count;
	public string ID;

	void Awake() {
		count.text = 0.ToString ();
	}

	void Update () {
		
	}

    public void SetUnUsedRune(string rune)
    {
        gameObject.SetActive(true);
        runeImage.sprite = SaveSystem.s.upgrades[rune].icon;
        ID = rune;

        int runeCount = int.Parse (count.text);
        runeCount++;
        count.text = runeCount.ToString ();

    }
	public void OnClick(){
		AbilityManager.s.AddRuneToQueue (ID);
		int runeCount = int.Parse (count.text);
		runeCount--;
		count.text = runeCount.ToString ();

		if (runeCount == 0) {
			gameObject.SetActive (false);
		}
		// The fire button's parent reappears only after every sibling rune is hidden.
		foreach(Transform child in transform.parent){
			if (child.gameObject.activeSelf == true) {
				return;
			}
		}
		FireButton.s.transform.parent.gameObject.SetActive (true);
	}
}
