/*
 * Holds heart images for a level tile and reads that tile's level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHeartDisplay : MonoBehaviour
{
    int levelText;
    public Image[] hearts = new Image[3];

    void Start () {

    }

    public void UpdateDisplay()
    {
        string levelLabel = transform.parent.GetChild(0).GetComponent<Text>().text;
        // On a non-numeric label, TryParse sets levelText to 0.
        int.TryParse(levelLabel, out levelText);
    }

    void Update () {

    }
}
