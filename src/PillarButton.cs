using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button of the pillar bar. A click picks its pillar for PillarBuilder; once built, it leaves the bar.
/// </summary>
public class PillarButton : MonoBehaviour {

    public string ID;
    public bool IsSet;

    public Sprite Sprite
    {
        set { GetComponent<Image>().sprite = value; }
    }

    public void OnClick () {
        PillarBuilder.s.SelectPillarToBuild(this);
    }

    public void RemoveFromQueue () {
        Destroy(gameObject);
    }
}
