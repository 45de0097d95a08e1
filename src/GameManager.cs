using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hub of a level: its events, the player, the camera and the selected unit. A touch that begins on a
/// unit selects it; the selected unit gets its update and moves the camera each frame; with nothing selected
/// one finger pans and two fingers zoom. An ended attempt gives way to the next arrow, unless the goal was hit.
/// </summary>
public class GameManager : MonoBehaviour {

    public delegate void OnGameEvent();
    public delegate void OnEndAttempt(Arrow arrow);

    public static GameManager s;

    public OnGameEvent onBuildPhase, onFirePhase, onShoot, onArrowReload, onResetMeta, onGoalHit, onPillarMoved, onBowMoved, onOutOfBundles;
    public OnEndAttempt onEndAttempt;

    public CupidController Player;
    public CameraController CameraCtrl;
    //the layers a touch can select units on
    public LayerMask selectable;

    Unit objectSelected;
    List<Arrow> activeArrows = new List<Arrow>();
    bool levelStarted;

    public Unit ObjectSelected
    {
        get { return objectSelected; }
        set
        {
            if (objectSelected != null && objectSelected != value)
                objectSelected.OnDeselect();
            objectSelected = value;
        }
    }

    void Awake () {
        s = this;
        onFirePhase += Player.SetPlayerFirePhase;
        onBuildPhase += Player.SetPlayerBuildPhase;
        onEndAttempt += EndAttempt;
    }

    void Update () {
        // The first attempt begins once every part has subscribed in its Start.
        if (!levelStarted)
        {
            levelStarted = true;
            NewAttempt();
        }

        // Units can't be picked while an arrow flies: a tap then uses an ability.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && !Player._bow.fired)
        {
            Collider2D touched = Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position), 0, selectable);
            Unit unit = touched != null ? touched.GetComponentInParent<Unit>() : null;
            if (unit != null)
                unit.SelectUnit();
        }

        if (ObjectSelected != null)
        {
            ObjectSelected.CheckForUpdate();
            if (ObjectSelected != null)
                ObjectSelected.MoveCamera();
        }
        else if (Input.touchCount == 1)
            CameraCtrl.MoveCamera();
        else if (Input.touchCount == 2)
            CameraCtrl.Zoom();
    }

    public void AddToActiveArrows(Arrow arrow)
    {
        activeArrows.Add(arrow);
    }

    /// <summary>
    /// An arrow may report its end many times; only the first report of an active arrow ends the attempt.
    /// </summary>
    void EndAttempt(Arrow arrow)
    {
        if (Goal.s.hit || !activeArrows.Contains(arrow))
            return;

        foreach (Arrow a in activeArrows)
        {
            if (a != null)
                a.KillActiveArrow();
        }
        activeArrows.Clear();
        CameraCtrl.ResetCamera();
        NewAttempt();
    }

    void NewAttempt()
    {
        onArrowReload();
        if (ArrowCountDisplay.s.AreRecallsLeft())
            onBuildPhase();
        else
            onOutOfBundles();
    }
}
