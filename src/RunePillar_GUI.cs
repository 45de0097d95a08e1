using UnityEngine;
using UnityEngine.UI;

public class RunePillar_GUI : MonoBehaviour {

    //same concept as rune ability, creates the rune slots
    public GameObject runeSlot;

    Sprite empty;

	// Use this for initialization
	void Start () {
        empty = SaveSystem.s.emptyPillarRune;
        foreach (string key in SaveSystem.s.pillarUpgrades) {

            GameObject slot = Instantiate(runeSlot, transform);
            slot.GetComponent<RuneSlot>().SetUpRunes(key, empty);
        }
	}
	
}
