/*
 * Places a chosen pillar where the player touches. SelectPillarToBuild loads the prefab named by a
 * button's ID. Then Update, on each frame with a touch, takes the touch point as the build spot
 * and builds only when the touch misses UI, no collider lies within 0.5 units, and the bow has not
 * fired. Build spawns the pillar, clears the selection so one tap places one pillar, selects the
 * new unit and marks the button used.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class PillarBuilder : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Start; later instances leave it unchanged.
    /// </summary>
    public static PillarBuilder s;

    GameObject selectedPillar;

    PillarButton pillarButton;

    Vector3 buildLocation;

    public GameObject SelectedPillar
    {
        get { return selectedPillar; }
        set { selectedPillar = value; }
    }
    public PillarButton SelectedPillarButton
    {
        get { return pillarButton; }
        set { pillarButton = value; }
    }

    void Start()
    {
        if (s == null)
            s = this;
    }

    void Update()
    {
        if (SelectedPillar && Input.touches.Length > 0)
        {
            print(SelectedPillar + " !null; " + IsPointerOverUIObject() + " /false:false/ " + IsIntersectingObjects());

            GetBuildLocation();

            if (!IsPointerOverUIObject() && !IsIntersectingObjects() && !CupidController.s._bow.fired)
            {
                Build();
            }
        }
    }
    public bool IsPointerOverUIObject()
    {
        // Returns after the first touch, so only that touch is tested.
        foreach (Touch touchInput in Input.touches)
        {
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = touchInput.position;
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
            return results.Count > 0;
        }
        return false;
    }

    public bool IsIntersectingObjects()
    {
        foreach (Touch touchInput in Input.touches)
        {
            // Any 2D collider within 0.5 of the touched world point blocks building.
            Collider2D[] intersecting = Physics2D.OverlapCircleAll(Camera.main.ScreenToWorldPoint(touchInput.position), .5f);
            if (intersecting.Length > 0)
            {
                return true;
            }
            if (EventSystem.current.IsPointerOverGameObject(touchInput.fingerId))
            {
                print("Wut");
                return true;
            }
        }
        return false;
    }

    public void SelectPillarToBuild(PillarButton pillar)
    {
        // Loads from a Resources folder; a missing prefab leaves the selection null, so Update
        // never builds.
        SelectedPillar = Resources.Load("Pillars/" + pillar.ID) as GameObject;
        SelectedPillarButton = pillar;
        
    }

    void Build()
    {

        GameObject g = Instantiate(SelectedPillar, buildLocation, Quaternion.identity);

        SelectedPillar = null;

        // The Unit is taken from the first child when it has one, otherwise from the root.
        if (g.transform.GetChild(0).GetComponent<Unit>())
        {
            GameManager.s.ObjectSelected = g.transform.GetChild(0).GetComponent<Unit>();
            GameManager.s.ObjectSelected.SelectUnit();
            SelectedPillarButton.IsSet = true;
            SelectedPillarButton.RemoveFromQueue();
        }
        else
        {
            GameManager.s.ObjectSelected = g.GetComponent<Unit>();
            GameManager.s.ObjectSelected.SelectUnit();
            SelectedPillarButton.IsSet = true;
            SelectedPillarButton.RemoveFromQueue();
        }
    }

    void GetBuildLocation()
    {
        // With several touches, the last one decides the location.
        foreach (Touch touch in Input.touches)
        {
            buildLocation = Camera.main.ScreenToWorldPoint(touch.position);
            buildLocation.z = 0;
        }
    }
}
