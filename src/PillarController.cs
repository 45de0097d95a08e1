/*
 * A pillar the player can drag or spin by touch. CheckForUpdate passes each frame with a touch to
 * ControlPillar, which moves the pillar while the inherited dragging flag set by OnClick is on,
 * and otherwise rotates it around the touch offset once a new touch begins. The position at each
 * shot is saved and restored when the build phase starts.
 */
using UnityEngine;

public class PillarController : Pillar {

    protected bool controlPillar;

    protected float startAngle;

    protected Vector3 lastTouchPosition;
    protected Quaternion originalRotation;

    private Vector3 startPos;

    // Use this for initialization
    void Start ()
    {
        startPos = this.transform.position;
        GameManager.s.onShoot += SetPositionOnFirePhase;
        GameManager.s.onBuildPhase += ResetPillar;
    }

    public override void OnClick()
    {
        print("Holy shit, we clicked a pillar");
        rotating = false;
        dragging = true;
        // Anchors the drag so Move measures from this point.
        lastTouchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
    }
    public override void OnDeselect()
    {
        dragging = false;
    }

    public virtual void Move()
    {
        Vector3 pos = Vector3.zero;
        foreach (Touch touch in Input.touches)
        {
            pos = touch.position;
            if (touch.phase == TouchPhase.Began)
            {
                // A new touch re-anchors and returns without moving, so the pillar does not jump
                // to the finger.
                lastTouchPosition = Vector3.zero;
                if (lastTouchPosition == Vector3.zero)
                {
                    lastTouchPosition = Camera.main.ScreenToWorldPoint(pos);
                    return;
                }


            }

        }
        Vector3 newTouchPosition = Camera.main.ScreenToWorldPoint(pos);

        Vector3 delta = (newTouchPosition - lastTouchPosition);

        delta.z = 0;
        this.transform.position += delta;
        lastTouchPosition = newTouchPosition;
    }
    public virtual void Rotate(Vector3 vector)
    {
        // Make the touch direction be relative to our original rotation
        var newAngle = Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;

        // Rotation is relative to the angle at touch start: from offset (1, 0), 0°, to (0, 1),
        // 90°, the pillar turns 90° about its forward axis from its original rotation.
        var newOffset = Quaternion.AngleAxis(newAngle - startAngle, transform.forward);

        //so it doesn't fall over
        newOffset.y = 0;
        newOffset.eulerAngles = new Vector3(0, 0, newOffset.eulerAngles.z);

        transform.rotation = originalRotation * newOffset;
    }
    
    public void ControlPillar()
    {
        // Fires on every call with a touch, not only when the pillar actually moves.
        GameManager.s.onPillarMoved.Invoke();
        Touch touch = Input.GetTouch(0);

        Vector3 pos = touch.position;

        pos.z = 13; //use this if we want the raytrace to hit the pillar and not the ground

        Vector3 touchPos = Camera.main.ScreenToWorldPoint(pos);


        touchPos.z = 0; //this ensures the game objects z is zero
        var offset = touchPos - transform.position;
        
        // A fresh touch starts rotating unless OnClick already chose dragging.
        if (touch.phase.Equals(TouchPhase.Began) && !dragging)
        {
            rotating = true;
        }
        // A touch that ends clears both modes, so that frame neither moves nor rotates.
        if (touch.phase.Equals(TouchPhase.Ended))
        {
            rotating = false;
            dragging = false;
        }
        
        if (touch.phase.Equals(TouchPhase.Began))
        {
            // Remember where we started (angle and rotation)
            startAngle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
            originalRotation = transform.rotation;
        }

        if (dragging)
        {
            Move();
        }
        else if (rotating)
        {
            Rotate(offset);
        }
    }

    public void SetPositionOnFirePhase()
    {
        print("Pillar position has been set!");
        startPos = this.transform.position;
    }

    public void ResetPillar()
    {
        // Stops running coroutines before snapping back to the saved position.
        StopAllCoroutines();
        transform.position = startPos;
    }


    public override void MoveCamera()
    {
    }

    public override void CheckForUpdate()
    {
        if (Input.touchCount > 0)
        {
            ControlPillar();
        }
    }
}
