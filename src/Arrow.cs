/*
 * Flies by integrating its own gravity on the Rigidbody2D. Shoot registers the arrow with
 * GameManager and sets gravity and launch velocity. Each physics step predicts the next position,
 * linecasts for PillarTop colliders to ricochet off, adds gravity to velocity and turns toward the
 * flight direction. Leaving camera bounds after firing, or sitting inside a collidable collider,
 * ends the attempt through onEndAttempt. Ghost arrows skip all of this.
 */
using UnityEngine;

public class Arrow : Unit
{
    public Transform tip;
    bool fired = false;
    public new Rigidbody2D rb;
    public bool deadArrow;
    [HideInInspector] Vector2 gravity;
    [HideInInspector] float rotationSpeed;
    public LayerMask collidableMask;
    public bool isGhostArrow;

    private float lastRotatedAngle;

    public Quaternion Rotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    public Vector2 Position
    {
        get { return rb.position; }
        set { rb.position = value; }
    }

    public Vector2 Velocity
    {
        get { return rb.velocity; }
        set { rb.velocity = value; }
    }

    public Vector2 Gravity
    {
        get { return gravity; }
        set { gravity = value; }
    }

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Start()
    {

    }

    void FixedUpdate()
    {
        if (isGhostArrow) { return; }
        if (!deadArrow && IsArrowOffScreen())
        {
            print("Wtf are we doing in bad arrows???");
            // A dead arrow is not tested, so the attempt ends once when a fired arrow leaves the bounds.
            deadArrow = true;
            GameManager.s.onEndAttempt.Invoke(this);
        }
        else if (!deadArrow)
        {
            CheckForRicochet();
            ApplyGravity();
            Rotate();
        }
    }

    public override void MoveCamera()
    {
        // Eases zoom toward zoomMax and follows the bow's current arrow on x only, with y pinned
        // to 0. Lerping by deltaTime gives a gradual approach.
        GameManager.s.CameraCtrl.OrthoSize = Mathf.Lerp(GameManager.s.CameraCtrl.OrthoSize, GameManager.s.CameraCtrl.zoomMax, 1f * Time.deltaTime);
        Vector3 newPos = GameManager.s.Player._bow.arrow.transform.position;
        newPos.z = GameManager.s.CameraCtrl.CameraPosition.z;
        newPos.y = 0;
        GameManager.s.CameraCtrl.CameraPosition = Vector3.Lerp(GameManager.s.CameraCtrl.CameraPosition, newPos, 1f * Time.deltaTime);
    }

    public void Shoot(float speed, Vector3 g)
    {
        GameManager.s.AddToActiveArrows(this);
        fired = true;
        Gravity = g;
        // transform.right carries the aim. For example, an arrow rotated 90° shot at speed 10 gets
        // velocity (0, 10).
        Vector3 shootVel = transform.right * speed;
        Velocity = shootVel;
    }

    public override void SelectUnit()
    {
        base.SelectUnit();
        GameManager.s.Player._bow.arrow = gameObject;
    }

    public void CheckForRicochet()
    {
        Vector2 nextPos = FindNextPosition();
        RaycastHit2D hit = Physics2D.Linecast(Position, nextPos, collidableMask);
        // A zero-radius circle tests whether the arrow's point lies inside a collider. The attempt
        // ends, but the ricochet check below still runs.
        if (Physics2D.OverlapCircle(transform.position, 0f, collidableMask))
        {
            GameManager.s.onEndAttempt.Invoke(this);
        }
        if (hit && hit.transform.tag == "PillarTop")
        {
            Ricochet(hit, 0);
        }

    }

    private Vector2 FindNextPosition()
    {
        // Worked example: v=(10,0), g=(0,-10) and dt=0.02 give an offset of (0.2, -0.004) from the
        // current position.
        Vector2 nextPos = Position + Velocity * Time.fixedDeltaTime + Gravity * Time.fixedDeltaTime * Time.fixedDeltaTime;
        return nextPos;
    }
    public void Ricochet(RaycastHit2D hit, int i)
    {
        // i counts nested bounces in one step. Calls with i from 0 to 3 bounce, and the fifth call
        // ends the attempt instead.
        if (i >= 4)
        {
            GameManager.s.onEndAttempt.Invoke(this);
            return;
        }

        if (rb == null) { return; }
        print(hit.transform.name);
        // Each bounce keeps 95% of the speed, so 20 becomes 19.
        rb.velocity = rb.velocity * .95f;

        hit.transform.parent.GetComponent<Pillar>().ActivatePillarAbility(this, hit);


        if (Physics2D.OverlapCircle(transform.position, 0f, collidableMask))
        {
            GameManager.s.onEndAttempt.Invoke(this);
        }

        // Checked again after the pillar's ability runs. A null rb stops the chain before any
        // further linecast.
        if (rb == null) { return; }

        Vector2 nextPos = FindNextPosition();
        i++;
        Debug.DrawLine(Position, nextPos, Color.black, 10f);
        RaycastHit2D[] hits = Physics2D.LinecastAll(Position, nextPos, collidableMask);
        foreach (RaycastHit2D h in hits)
        {
            // Skips the collider just bounced off, so the same surface does not recurse, and anything
            // that is not a PillarTop, as the first bounce does.
            if (hit.transform != h.transform && h.transform != null && h.transform.CompareTag("PillarTop"))
            {
                Ricochet(h, i);
            }
        }
    }

    void ApplyGravity()
    {
        if (rb != null)
        {
            Velocity += gravity * Time.fixedDeltaTime;
        }
    }

    public void Rotate()
    {
        Vector3 direction = Velocity;
        // Squared speed times dt, multiplied by dt again in the Lerp. Speed 10 at dt 0.02 gives t
        // = 0.04, turning 4% toward the target each step. Quaternion.Lerp clamps t to 1 for fast
        // arrows.
        rotationSpeed = Velocity.sqrMagnitude * Time.fixedDeltaTime;
        float targetAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Rotation = Quaternion.Lerp(Rotation, Quaternion.AngleAxis(targetAngle, Vector3.forward), rotationSpeed * Time.fixedDeltaTime);
        lastRotatedAngle = targetAngle;
    }

    bool IsArrowOffScreen()
    {
        // The fired flag keeps an arrow still resting on the bow from counting as lost.
        if (CameraController.s.isPointWithinMaxBounds(transform.position) == false && fired == true)
        {
            return true;
        }
        return false;
    }
    public void KillActiveArrow()
    {
        print("called TO DESTROUUYYYYYY");
        Destroy(gameObject);
    }
}
