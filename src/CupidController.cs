/*
 * Drives the player unit. While the fire-phase flag is set, each frame with a touch lets the bow
 * aim until it has fired, and the build and fire phase setters toggle that flag. A click starts
 * the fire phase, and the camera follows this unit.
 */
using UnityEngine;

public class CupidController : Unit {
    public static CupidController s;
    public GameObject bow;
    public Bow _bow;

    bool firing ;

    public bool Firing
    {
        get
        {
            return firing;
        }

        set
        {
            firing = value;
        }
    }

    private void Awake()
    {
        // The first instance becomes the shared s and later instances leave it unchanged.
        if (s == null)
            s = this;

        _bow = bow.GetComponent<Bow>();

    }

    public override void SelectUnit()
    {
        base.SelectUnit();
    }

    public override void CheckForUpdate()
    {
        if(Firing)
            CheckInput();
        
    }

    public override void MoveCamera()
    {
        GameManager.s.CameraCtrl.OrthoSize = Mathf.Lerp(GameManager.s.CameraCtrl.OrthoSize,GameManager.s.CameraCtrl.zoomMax, 2 * Time.deltaTime);
        Vector3 targetPos = transform.position;
        targetPos.z = GameManager.s.CameraCtrl.transform.position.z;

        // The camera stays at a fixed height of -5 and follows only horizontally, once the gap
        // passes 1 unit.
        targetPos.y = -5.0f;

        if (Mathf.Abs(targetPos.x - GameManager.s.CameraCtrl.transform.position.x) > 1.0f)
        {
            targetPos.x = Mathf.Lerp(transform.position.x, targetPos.x, 10 * Time.deltaTime);

            GameManager.s.CameraCtrl.CameraPosition = Vector3.Lerp(GameManager.s.CameraCtrl.CameraPosition, targetPos, 2 * Time.deltaTime);
        }
    }

    public override void OnClick()
    {

        GameManager.s.onFirePhase.Invoke();
    }

    void CheckInput()
    {

        if (Input.touchCount > 0)
        {
            CheckFireStateInput();
        }

    }

    void CheckFireStateInput()
    {

        if (!_bow.fired)
        {
            _bow.Aim();
        }

    }

    public void SetPlayerBuildPhase()
    {
        Firing = false;
        // Clearing fired lets CheckFireStateInput aim again in the next fire phase.
        _bow.fired = false;
        print("turned fire off");

    }

    public void SetPlayerFirePhase()
    {
        Firing = true;
    }

    public override void OnDeselect()
    {
        base.OnDeselect();
    }

}
