using UnityEngine;
using UnityEngine.UI;

//controlls the color, icon and what information gets passed through to the panel to describe the upgrade when pressed.
public class RuneSlot : MonoBehaviour {

    public GameObject rune1;

    private string upgrade;
    private string description;


    //called from the RuneAbility Controller
    public void SetUpRunes(string upgrade, Sprite empty) {
        print(empty + "WTF IS HAPPENING");
        int usage = PlayerPrefs.GetInt(upgrade + SaveSystem.s.usagesAddon);
        if (usage != 0)
        {
            description = SaveSystem.s.upgrades[upgrade].description;

            UpdateRune(upgrade, rune1);
            print("RUNES FUCKED UP, NEED REPAIR");
        }
        else
        {
            rune1.GetComponent<Image>().sprite = empty;
            description = "???";
        }
    }

    //Activates description panel and passes through description text
    public void OnClick() {

        DescriptionsManager.s.gameObject.SetActive(true);
        DescriptionsManager.s.descriptive.text = description;
    }

    void UpdateRune(string upgrade ,GameObject rune) {
        rune.GetComponent<Image>().sprite = SaveSystem.s.upgrades[upgrade].icon;
    }
}
