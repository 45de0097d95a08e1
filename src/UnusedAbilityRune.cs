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

        // The displayed text doubles as the stored count, so it must always parse as an integer;
        // Awake seeds it with 0.
        int count1 = int.Parse (count.text);
        count1++;
        count.text = count1.ToString ();

    }
	public void OnClick(){
		AbilityManager.s.AddRuneToQueue (ID);
		int count1 = int.Parse (count.text);
		count1--;
		count.text = count1.ToString ();

		if (count1 == 0) {
			gameObject.SetActive (false);
		}
		// The fire button's parent is shown again only once every sibling rune is hidden.
		foreach(Transform child in transform.parent){
			if (child.gameObject.activeSelf == true) {
				return;
			}
		}
		FireButton.s.transform.parent.gameObject.SetActive (true);
	}
}
