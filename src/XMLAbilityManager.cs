using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

public enum Rune { Split, Charge, Ghost, Redirect }

/// <summary>
/// The runes each level hands the player, read from the level data (Levels.xml). Levels count from 0 here.
/// </summary>
public class XMLAbilityManager : MonoBehaviour {

    public static XMLAbilityManager s;

    List<List<Rune>> levels;

    public static XElement LevelData
    {
        get { return XDocument.Load(Path.Combine(Application.streamingAssetsPath, "Levels.xml")).Root; }
    }

    /// <summary>
    /// The values named in the given attribute of each level, one list a level.
    /// </summary>
    public static List<List<T>> ReadLevels<T> (string attribute) where T : struct {
        List<List<T>> lists = new List<List<T>>();
        foreach (XElement level in LevelData.Elements("Level"))
        {
            List<T> values = new List<T>();
            foreach (string name in level.Attribute(attribute).Value.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                values.Add(Enum.Parse<T>(name));
            lists.Add(values);
        }
        return lists;
    }

    void Awake () {
        s = this;
        levels = ReadLevels<Rune>("Runes");
    }

    /// <summary>
    /// A level past the data has none.
    /// </summary>
    public List<Rune> GetRunesForLevel (int level) {
        return level < levels.Count ? new List<Rune>(levels[level]) : new List<Rune>();
    }
}
