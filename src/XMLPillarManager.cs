using System.Collections.Generic;
using UnityEngine;

namespace XmlLanguage
{
    /// <summary>
    /// The pillar kinds; each name is the ID of its prefab in Resources "Pillars/ID" and of its upgrade.
    /// </summary>
    public enum Pillars { Default, Impact, Portal, Spring, Wall_Metal, Wall_Wood }

    /// <summary>
    /// The pillars each level hands the player, read from the level data. Levels count from 0 here.
    /// </summary>
    public class XMLPillarManager : MonoBehaviour {

        public static XMLPillarManager s;

        List<List<Pillars>> levels;

        void Awake () {
            s = this;
            levels = XMLAbilityManager.ReadLevels<Pillars>("Pillars");
        }

        /// <summary>
        /// A level past the data has none.
        /// </summary>
        public List<Pillars> GetPillarsForLevel (int level) {
            return level < levels.Count ? new List<Pillars>(levels[level]) : new List<Pillars>();
        }
    }
}
