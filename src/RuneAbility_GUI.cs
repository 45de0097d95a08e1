using UnityEngine;
using UnityEngine.UI;

//it creates the rune slots and if usages are more than 0 the icon gets set
public class RuneAbility_GUI : MonoBehaviour {
    //the rune prefab
    public GameObject runeSlot;

    //empty image
    Sprite empty;

	// Use this for initialization
	void Start () {

        // Unlocking runs before the slots read their saved usage counts.
        LevelManager.s.UnlockRunesAndPillars();

        empty = SaveSystem.s.emptyAbilityRune;

        //looks through all usable ability runes
        foreach (string key in SaveSystem.s.arrowAbilitys) {
            //instantiates the rune as a child of this
            GameObject slot = Instantiate(runeSlot, transform);

            //passes the upgrade into it so when its clicked it passes together off to the DescriptionsManager which displays the upgrade
            slot.GetComponent<RuneSlot>().SetUpRunes(key, empty);
        }
	}
	
}
