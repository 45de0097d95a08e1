/*
 * Shows the rune holder during the build phase and hides it on shoot, through GameManager events.
 * Each child carries an UnusedAbilityRune. SetUpNewRune reuses the child whose ID matches the
 * rune, or instantiates the prefab under this transform.
 */
using UnityEngine;

public class AbilityHolder : MonoBehaviour
{
    public static AbilityHolder s;
    public GameObject unusedRune;
    void Awake()
    {
        // Set in Awake so other scripts can read it from their Start. A later instance replaces
        // it.
        s = this;
    }

    void Start()
    {
        // Subscribing here needs GameManager.s already set by its own Awake.
        GameManager.s.onBuildPhase += Activate;
        GameManager.s.onShoot += DeActivate;
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void DeActivate()
    {
        gameObject.SetActive(false);
    }
    public bool AreRunesAvailable()
    {
        print(transform.childCount);
        foreach (Transform child in transform)
        {
            // While this holder is deactivated every child reports false, so this returns false
            // outside the build phase.
            if (child.gameObject.activeInHierarchy)
            {
                return true;
            }

        }

        return false;
    }

    public void AddRuneToUnUsedObject(string rune)
    {
        GameObject instRune = Instantiate(unusedRune, transform);
        instRune.GetComponent<UnusedAbilityRune>().SetUnUsedRune(rune);
    }

    public void SetUpNewRune(string rune)
    {
        foreach (Transform child in transform)
        {
            if (child.GetComponent<UnusedAbilityRune>().ID == rune)
            {
                child.GetComponent<UnusedAbilityRune>().SetUnUsedRune(rune);
                return;
            }

        }
        AddRuneToUnUsedObject(rune);
    }

}
