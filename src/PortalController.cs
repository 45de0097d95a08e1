/*
 * Lets the player drag one end of a two-ended portal by touch and teleports arrows that strike its
 * face. Dragging moves the end by the touch's world-space displacement, but keeps its distance
 * from the parent pillar between minDistance and maxDistance. A hit on the face moves the arrow to
 * the same local offset at the other end, keeps its speed but points it along that end's up
 * direction, and ends the attempt if it lands inside a collidable object other than either portal
 * end.
 */
using UnityEngine;

public class PortalController : PillarController
{
    PortalPillar portalPillar;
    void Awake()
    {

        // The parent must carry a PortalPillar, because both Move and ActivatePillarAbility read
        // portalPillar.
        portalPillar = gameObject.transform.parent.GetComponent<PortalPillar>();

    }
    void Update()
    {

    }
    public override void Move() {
        Vector3 actualPosition = Vector3.zero;
        // actualPosition ends up as the last touch's screen position; a Began touch only records
        // its world point as the drag anchor and returns without moving.
        foreach (Touch theTouch in Input.touches)
        {
            actualPosition = theTouch.position;

            if (theTouch.phase == TouchPhase.Began)
            {
                lastTouchPosition = Vector3.zero;
                if (lastTouchPosition == Vector3.zero)
                {
                    lastTouchPosition = Camera.main.ScreenToWorldPoint(actualPosition);
                    return;
                }
            }
        }
        // With no touches, actualPosition stays zero, so the screen origin is what gets converted.
        Vector3 touchPosition = Camera.main.ScreenToWorldPoint(actualPosition);
        touchPosition.z = 0;
        Vector3 difference = touchPosition - lastTouchPosition;
        difference.z = 0;
        Vector3 endDif = transform.position + difference;
        // Distance is measured for where the end would land, so the limits are checked before
        // anything moves.
        float distance = Vector3.Distance(endDif, portalPillar.transform.position);

        // Example: with maxDistance 10 and a proposed distance of 12, the end is placed 10 units
        // from the pillar along the direction to the touch, and the drag anchor is reset to that
        // spot.
        if (distance > portalPillar.maxDistance)
        {
            print("Maxed");
            Vector3 endDistance = touchPosition - portalPillar.transform.position;
            endDistance.Normalize();
            transform.position = portalPillar.transform.position + endDistance * portalPillar.maxDistance;
            lastTouchPosition = transform.position;
            return;
        }
        // Same clamp on the near side, which stops the end from sitting on or passing through the
        // pillar centre.
        if (distance < portalPillar.minDistance) {
            print("mined");
            Vector3 endDistance = touchPosition - portalPillar.transform.position;
            endDistance.Normalize();
            transform.position = portalPillar.transform.position + endDistance * portalPillar.minDistance;
            lastTouchPosition = transform.position;
            return;
        }

        transform.position += difference;
        lastTouchPosition = touchPosition;
    }
    public override void Rotate(Vector3 vector)
    {
        base.Rotate(vector);
    }
    


    public override void ActivatePillarAbility(Arrow arrow, RaycastHit2D hit)
    {

        print(hit.normal.normalized + " Hit : pillar "+ (Vector2)transform.up.normalized);

        if (hit.normal == (Vector2)transform.up)
        {
            if (arrow.CompareTag("Arrow"))
            {
                Camera.main.GetComponent<AudioSource>().PlayOneShot(abilitySound);
            }
            // The arrow's offset in this end's local space; GetWorldFromLocalPosition applies it
            // to the other end to find the exit point.
            Vector3 localPos = this.transform.InverseTransformPoint(arrow.Position);
            print(transform.gameObject.name);
            Vector3 worldPos = portalPillar.GetWorldFromLocalPosition(this.transform.gameObject, localPos);
            GameObject end = portalPillar.GetOtherPortal(this.gameObject);

            arrow.Position = worldPos;
            // Speed is kept but direction is replaced, so the exit always faces out of the partner
            // end.
            arrow.Velocity = end.transform.up * arrow.Velocity.magnitude;
          
            Vector2 direction = arrow.Velocity;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            arrow.Rotation = Quaternion.AngleAxis(angle, Vector3.forward);

            // A zero radius tests only the arrow's point.
            if (Physics2D.OverlapCircle(arrow.Position, 0, arrow.collidableMask))
            {
                print("arrow has been caught inside an object!!!" + 
                    Physics2D.OverlapCircle(arrow.Position,0, arrow.collidableMask).gameObject.name);
                // Overlapping either portal end is allowed, so the arrow keeps flying.
                if(Physics2D.OverlapCircle(arrow.Position, 0, arrow.collidableMask).gameObject == gameObject
                || Physics2D.OverlapCircle(arrow.Position, 0, arrow.collidableMask).gameObject == end) {
                    return;
                }
                arrow.deadArrow = true;
                arrow.Velocity = Vector3.zero;
                if (arrow.CompareTag("Arrow"))
                    GameManager.s.onEndAttempt.Invoke(arrow);
                print(Physics2D.OverlapCircle(arrow.Position, 0, arrow.collidableMask).name + " OVERLAPPED!!!");
            }
        } else
        {
            base.ActivatePillarAbility(arrow,hit);
        }
    }
}
