using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// A rune or pillar of the rune book.
/// </summary>
public class Upgrade {
    public Sprite icon;
    public string description;
}

/// <summary>
/// The player's progress, kept in PlayerPrefs: bundles of arrows, stars ("Star" + level, and their total under
/// "Star"), high scores and the star rewards claimed. It also holds the upgrades of the rune book, read from
/// the level data with their icons from Resources "Icons/ID"; it serves as the score manager's playerSave.
/// </summary>
public class SaveSystem : MonoBehaviour {

    public static SaveSystem s;

    public Sprite emptyAbilityRune;
    public Sprite emptyPillarRune;
    public string usagesAddon = "Usages";

    public Dictionary<string, Upgrade> upgrades;
    public List<string> arrowAbilitys;
    public List<string> pillarUpgrades;

    void Awake () {
        s = this;
        upgrades = new Dictionary<string, Upgrade>();
        arrowAbilitys = new List<string>();
        pillarUpgrades = new List<string>();
        foreach (XElement upgrade in XMLAbilityManager.LevelData.Elements("Upgrade"))
        {
            string id = upgrade.Attribute("ID").Value;
            upgrades[id] = new Upgrade { icon = Resources.Load("Icons/" + id) as Sprite, description = upgrade.Value.Trim() };
            if (upgrade.Attribute("Kind").Value == "Rune")
                arrowAbilitys.Add(id);
            else
                pillarUpgrades.Add(id);
        }
    }

    public int GetBundles () {
        return PlayerPrefs.GetInt("Bundles", 10);
    }

    public void IncreaseBundles (int amount) {
        PlayerPrefs.SetInt("Bundles", GetBundles() + amount);
    }

    public int GetHeartStarScore () {
        return GetHeartStarScore(LevelManager.s.CurrentLevelPlaying);
    }

    public int GetHeartStarScore (int level) {
        return PlayerPrefs.GetInt("Star" + level);
    }

    public int GetHighScore () {
        return PlayerPrefs.GetInt("HighScore" + LevelManager.s.CurrentLevelPlaying);
    }

    public bool IsRewardAvailable (string level) {
        return !PlayerPrefs.HasKey("Reward" + level);
    }

    public void ProcessReward (int bundles, string level) {
        IncreaseBundles(bundles);
        PlayerPrefs.SetInt("Reward" + level, 1);
    }
}
