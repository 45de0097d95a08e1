/*
 * Fills a bar with one button per pillar available in the current level and toggles it by game
 * phase. Start builds the buttons once, then subscribes to the build event to show the bar and the
 * shoot event to hide it.
 */
using System.Collections.Generic;
using UnityEngine;
using XmlLanguage;
public class PillarBarController : MonoBehaviour
{
    public GameObject pillarReference;
    List<Pillars> availablePillars;
    int i;

    // Start is called before the first frame update
    void Start()
    {
        SetLevelPillarList();
        GameManager.s.onBuildPhase += Activate;
        GameManager.s.onShoot += DeActivate;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void DeActivate()
    {
        gameObject.SetActive(false);
    }

    void SetLevelPillarList()
    {
        // A CurrentLevelPlaying of 1 requests entry 0.
        availablePillars = XMLPillarManager.s.GetPillarsForLevel(LevelManager.s.CurrentLevelPlaying - 1);

        if(availablePillars.Count <=0)
        {
            transform.gameObject.SetActive(false);
        }
        foreach (Pillars item in availablePillars)
        {
            CreatePillarButtons(item);
        }
    }

    void CreatePillarButtons(Pillars ID)
    {
       GameObject pillarButton = Instantiate(pillarReference, transform);
        PillarButton p = pillarButton.GetComponent<PillarButton>();
        p.ID = ID.ToString();
        // The pillar's string form is both the button ID and the upgrade lookup key.
        p.Sprite = SaveSystem.s.upgrades[ID.ToString()].icon;
    }
}
