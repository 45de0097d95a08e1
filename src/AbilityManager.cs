using System.Collections.Generic;
using UnityEngine;

public class AbilityManager : MonoBehaviour {

    public delegate void OnUseAbility();

    private Abilities abilities;

    public static AbilityManager s;

    public OnUseAbility onUseAbility;

    public GameObject talismanReference;
    ///will be used for determining the first empty slot for an ability when clicking
    int firstEmptySlot
    {
        get
        {
            for (int i = 0; i < abilityQueue.Count; i++)
            {
                if (!abilityQueue[i].readyToUse)
                {
                    return i;
                }
            }
            return -1;
        }
    }
    ///will be used for determining the first filled slot that has an ability clipped to it
    private int firstFilledSlot
    {
        get
        {
            for (int i = 0; i < abilityQueue.Count; i++)
            {
                if (abilityQueue[i].readyToUse)
                {
                    return i;
                }

            }
            return -1;
        }
    }
    ///the list that will store the ids of abilities 
    private List<string> abilityQueueNameStorage = new List<string>();

    //the list of the last attempts ability loadout
    private List<string> lastAbilityloadOut = new List<string>();

    //a reference to the ability holder which will contain all of the available runes
    public AbilityHolder abilityHolder;

    List<AbilityUsage> abilityQueue = new List<AbilityUsage>();

    #region Defaults

    private void Awake()
    {
        if (s == null)
            s = this;

        abilities = GetComponent<Abilities>();


    }
    private void Start()
    {
        GameManager.s.onShoot += SetRunesForAttempt;
        GameManager.s.onBuildPhase += ResetAbilityUsagesOnArrows;

        CreateEmptyRuneList();
        SetRunesForAttempt();
    }
    #endregion

    #region Updates
    /// <summary>
    /// Updates the use ability whilst in fire mode
    /// </summary>
    private void Update()
    {
        if (Input.touchCount > 0 && GameManager.s.Player._bow.fired)
        {
            foreach (Touch t in Input.touches)
            {
                if (t.phase.Equals(TouchPhase.Began) && !GameManager.s.Player._bow.arrow.GetComponent<Arrow>().deadArrow)
                {
                    int index = firstFilledSlot;
                    if (index != -1)
                    {
                        print("using ability");

                        UseAbility(index, t);
                        return;
                    }

                }
            }


        }

    }

    #endregion


    #region ability details
    private void SetTalismanReference(string ability,int pos = -1)
    {
        AbilityUsage newAbility = new AbilityUsage();
        //The idea with this is that we dont have to change the manager everytime, we can just create a class which will hold the update function.
        //therefore, when adding something onto the abilities page it will just need to be added here as well
        //First function is the value inserted into the talisman which is why its set to true on instantiation
        //second is the reference that is called when activate ability is called
        //Third is the name reference which will be used to get the currently selected ids; this is how the questing system will get its values.
        switch (ability)
        {
            case "Split":
                newAbility.abilityReference = SplitArrow;
                newAbility.readyToUse = true;
                newAbility.ID = ability;
                break;
            case "Charge":
                newAbility.abilityReference = ChargeArrow;
                newAbility.readyToUse = true;
                newAbility.ID = ability;
                break;
            case "Ghost":
                newAbility.abilityReference = GhostArrow;
                newAbility.readyToUse = true;
                newAbility.ID = ability;
                break;
            case "Redirect":
                newAbility.abilityReference = RedirectArrow;
                newAbility.readyToUse = true;
                newAbility.ID = ability;
                break;
            case "Empty":
                newAbility.abilityReference = EmptyArrow;
                newAbility.readyToUse = false;
                newAbility.ID = ability;
                break;

            default:
                print("ID NOT FOUND, FIX NEEDED!!@@@@!!!@@");
                print(ability);
                break;
        }
        // if no position is given, add the new ability to the end, otherwise replace the one at that position
        switch (pos)
        {
            case -1:
                abilityQueue.Add(newAbility);
                
                break;
            default:
                abilityQueue.RemoveAt(pos);
                abilityQueue.Insert(pos, newAbility);

                break;
        }

        
    }

    /// <summary>
    /// This is the storage container it uses to call its function which will be set by each ability depending on the type
    /// </summary>
    /// <param name="abilityIndex"></param>
    /// <param name="touch"></param>
    public void UseAbility(int abilityIndex, Touch touch)
    {
        abilityQueue[abilityIndex].UseStoredAbility(touch);
        ///disables the ability type, meaning it can only be used once per container in an attempt
        abilityQueue[abilityIndex].readyToUse = false;

        //the visual representation in the manager is then set to empty until another is added
        transform.GetChild(abilityIndex).GetComponent<Talismon>().SetTalismanSpriteInQueue(SaveSystem.s.emptyAbilityRune,"Empty");
    }

    ///gets the current ID's of the ability for a specific attempt
    public void SetRunesForAttempt()
    {
        lastAbilityloadOut.Clear();
        foreach (AbilityUsage a in abilityQueue)
        {
            lastAbilityloadOut.Add(a.ID);
        }
    }
    ///will create the initial list of empty list, only called on the first loadup, then redone resets
    public void CreateEmptyRuneList()
    {
        List<Rune> currentRunes = XMLAbilityManager.s.GetRunesForLevel(LevelManager.s.CurrentLevelPlaying - 1);

        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        for (int i = 0; i < currentRunes.Count;i++)
        {
            GameObject newRune = Instantiate(talismanReference, transform);
            newRune.GetComponent<Talismon>().SetTalismanSpriteInQueue(SaveSystem.s.emptyAbilityRune, "Empty");
            SetTalismanReference("Empty");
            abilityHolder.SetUpNewRune(currentRunes[i].ToString());
        }
        FireButton.s.SetFireButton();
    }

    public void ResetAbilityUsagesOnArrows()
    {

        List<Rune> currentRunes = XMLAbilityManager.s.GetRunesForLevel(LevelManager.s.CurrentLevelPlaying - 1);

        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        abilityQueue = new List<AbilityUsage>(currentRunes.Count);
        for (int i = 0; i < currentRunes.Count; i++)
        {
            GameObject newRune = Instantiate(talismanReference, transform);
            ///to ensure the last state doesnt mess with the extra runes
            if (i >= lastAbilityloadOut.Count || lastAbilityloadOut[i] == "Empty")
            {
                newRune.GetComponent<Talismon>().SetTalismanSpriteInQueue(SaveSystem.s.emptyAbilityRune, "Empty");
                SetTalismanReference("Empty");
            }
            else
            {
                newRune.GetComponent<Talismon>().SetTalismanSpriteInQueue(SaveSystem.s.upgrades[lastAbilityloadOut[i]].icon, lastAbilityloadOut[i]);
                SetTalismanReference(lastAbilityloadOut[i]);
                print(lastAbilityloadOut[i]);
            }
        }
    }


    #endregion


    #region rune adding stuff
    ///called on dragging a rune from a draggable object which contains the name id
    public void AddRuneToQueue(string rune)
    {
        int index = firstEmptySlot;

        if(index != -1)
        {
            Destroy(transform.GetChild(index).gameObject);
            GameObject newRune = Instantiate(talismanReference, transform);
            newRune.transform.SetSiblingIndex(index);
            newRune.GetComponent<Talismon>().SetTalismanSpriteInQueue(SaveSystem.s.upgrades[rune].icon,rune);
            SetTalismanReference(rune, index);
            SetRunesForAttempt();
        }
    }

    ///called when the player drags the any rune from the ability manager qeue into empty space,
    ///the index should be given in development so that we dont have to search for the index
    public void RemoveRuneFromQueue(int index,string ID)
    {
        Destroy(transform.GetChild(index).gameObject);
        GameObject newRune = Instantiate(talismanReference, transform);
        newRune.transform.SetSiblingIndex(index);
        newRune.GetComponent<Talismon>().SetTalismanSpriteInQueue(SaveSystem.s.emptyAbilityRune,"Empty");
        SetTalismanReference("Empty", index);
        if (ID != "Empty")
        {
            SetRunesForAttempt();
            abilityHolder.SetUpNewRune(ID);
        }
    }
    #endregion

    #region list of possible abilities (functions available to use)
    //references to functions that will be natively called from the index in the manager, the manager goes through index 0 - 2 to call each function natively
    //during the update stage, its decided on the clicking in the ability manager from the ui

    public void SplitArrow(Touch touch)
    {
        abilities.HeartShot(GameManager.s.Player._bow.arrow.GetComponent<Arrow>(), touch);
    }

    public void GhostArrow(Touch touch)
    {
        abilities.GhostArrow(GameManager.s.Player._bow.arrow.GetComponent<Arrow>(), touch);
    }

    public void ChargeArrow(Touch touch)
    {
        abilities.ChargeArrow(GameManager.s.Player._bow.arrow.GetComponent<Arrow>(), touch);

    }

    public void RedirectArrow(Touch touch)
    {
        abilities.RedirectArrow(GameManager.s.Player._bow.arrow.GetComponent<Arrow>(), touch);
    }
    
    public void EmptyArrow(Touch touch)
    {

    }
    #endregion

}
