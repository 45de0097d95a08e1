/*
 * A pillar that, when struck by an arrow, slides its parent object along the arrow's dominant axis
 * each physics step until stopped. ActivatePillarAbility picks the direction and bounces the
 * arrow, and FixedUpdate applies the motion. Game events restore state: a reload returns the
 * parent to the position saved at the last shot, while shots, bow or pillar moves, the build phase
 * and goal hits re-arm the single hit. Move drags the parent rather than this object.
 */
using UnityEngine;

public class ImpactController : PillarController {
    public LayerMask collidable;
    Vector3 direction;

    bool moving;
    bool hasBeenHit;
    Vector3 resetPosition;

    /// <summary>
    /// Units per second; at a fixed step of 0.02 s the parent moves 0.6 units per step.
    /// </summary>
    float speed = 30;
    public override void Move()
    {
        Vector3 pos = Vector3.zero;
        foreach (Touch touch in Input.touches)
        {
            pos = touch.position;
            if (touch.phase == TouchPhase.Began)
            {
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
        this.transform.parent.position += delta;
        lastTouchPosition = newTouchPosition;
    }

	// Use this for initialization
	void Start () {
        SetPillarResetPosition();
        GameManager.s.onArrowReload += ResetPillarPosition;
        GameManager.s.onShoot += SetPillarResetPosition;
        GameManager.s.onBowMoved += ResetFirstHit;
        GameManager.s.onPillarMoved += ResetFirstHit;
        GameManager.s.onBuildPhase += ResetFirstHit;
        GameManager.s.onGoalHit += ResetFirstHit;
        GameManager.s.onShoot += ResetFirstHit;
	}
	
    void FixedUpdate()
    {

        if(moving)
            ApplyForce();

    }

    public void ResetFirstHit() {
        hasBeenHit = false;
    }

    public override void ActivatePillarAbility(Arrow arrow, RaycastHit2D hit)
    {
        // Only the first hit after a reset counts, so repeated bounces do not retarget the slide.
        if (!hasBeenHit)
        {
            if (arrow.CompareTag("Arrow"))
            {
                Vector3 direction = Vector3.zero;
                // Keeps only the larger velocity component, e.g. velocity (8, 3) gives direction
                // (8, 0), which normalizes to (1, 0).
                if (Mathf.Abs(arrow.Velocity.x) > Mathf.Abs(arrow.Velocity.y))
                {
                    direction.x = arrow.Velocity.x;
                }
                else
                {
                    direction.y = arrow.Velocity.y;
                }
                this.direction = direction;

                moving = true;
            }

            base.ActivatePillarAbility(arrow, hit);
            hasBeenHit = true;

            //bug fix where this pillar gets pushed out of bounds
            if (Physics2D.Linecast(transform.parent.position, transform.parent.position + this.direction.normalized * 2))
            {
                moving = false;
                hasBeenHit = false;
                return;
            }
        }
    }

    void SetPillarResetPosition()
    {
        resetPosition = this.transform.parent.position;
    }
    void ResetPillarPosition()
    {
        this.transform.parent.position = resetPosition;
        moving = false;
    }


    void ApplyForce()
    {
        transform.parent.position += direction.normalized * speed * Time.fixedDeltaTime;
    }

    public void StopMovement()
    {
        ResetFirstHit();
        moving = false;
    }
}
