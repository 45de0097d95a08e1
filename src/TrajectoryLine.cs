using System.Collections;
using UnityEngine;

public class TrajectoryLine : MonoBehaviour
{

    public LayerMask collidable;
    public Arrow linePosBody;

    private LineRenderer lineRenderer;
    private Vector2 gravity;
    private Vector2 position;
    private Vector2 velocity;
    private int maxLineDistance;

    ///Called when the object is instantiated in the scene or at start of game
    public void Start()
    {
        GameManager.s.onShoot += ResetLineRenderer;
        lineRenderer = GetComponent<LineRenderer>();
    }

    ///Injects any values, will be used for extra settings outside the start method
    public void InjectValues(Vector3 g, int maxDist = 200)
    {
        gravity = g;
        maxLineDistance = maxDist;
    }

    /// <summary>
    /// The main function being used to update the trajectory line, it is so that the line renderer will follow the trajectory of the arrow
    /// </summary>
    /// <param name="initialPosition"></param>The original position of the arrow
    /// <param name="initialVelocity"></param>The original velocity of the arrow
    /// <param name="gravity"></param>The gravity that the arrow is being affected by
    public void UpdateTrajectoryLine(Vector2 initialPosition, Vector2 initialVelocity, Vector2 gravity)
    {

        int numSteps = maxLineDistance;

        ResetLineRenderer();
        lineRenderer.positionCount = numSteps;

        StopAllCoroutines();

        position = initialPosition;
        velocity = initialVelocity;

        StartCoroutine(FindProjectionPath(numSteps));
    }

    ///The coroutine that will iterate through x amount of points to create the line renderer trajectory
    IEnumerator FindProjectionPath(int numSteps)
    {
        for (int i = 0; i < numSteps; ++i)
        {
            //Raycasts out to see if the arrow will hit anything at its next draw point, this is if it hits the arrow or a dynamic object
            Vector2 nextpos = position + velocity * Time.fixedDeltaTime + gravity * Time.fixedDeltaTime * Time.fixedDeltaTime;

            RaycastHit2D hit = Physics2D.Linecast(position, nextpos,collidable);

            // see if it hits something
            if (hit)
            {

                // something hit!
                if (hit.transform.CompareTag("PillarTop"))
                {
                    if (hit.transform.parent.GetComponent<Pillar>())
                    {
                        Ricochet(hit, 0);
                        if (velocity == Vector2.zero)
                        {
                            lineRenderer.positionCount = i + 1;
                            lineRenderer.SetPosition(i, hit.point);
                            i = numSteps;
                            yield break;
                        }

                        //adjusts the trajectory to fit the new velocity
                        nextpos = position + velocity * Time.fixedDeltaTime + gravity * Time.fixedDeltaTime * Time.fixedDeltaTime;

                    }

                }else if(hit.transform.CompareTag("Goal"))
                {
                    lineRenderer.positionCount = i + 1;
                    lineRenderer.SetPosition(i, hit.point);
                    i = numSteps;
                    yield break;
                }

            }

            //Prepares for the next loop and adjusts the arrow for the next pos
            if (i == lineRenderer.positionCount)
            {
                velocity = Vector3.zero;
                yield break;
            }

            lineRenderer.SetPosition(i, position);

            position = nextpos;
            ApplyGravity();
        }

        velocity = Vector3.zero;

        yield break;
        
    }

    ///Applies gravity to the velocity
    private void ApplyGravity()
    {
        velocity = velocity + gravity * Time.fixedDeltaTime;
    }

    ///Called when an arrow bounces off a pillar, it will try and deflect the arrow trajectory
    private void Ricochet(RaycastHit2D hit , int i)
    {

        //if the i reaches a certain number, it will return and will not go through, this is to stop infinite loops
        if(i >= 4)
        {
            velocity = Vector2.zero;
            return;
        }



        ///this is a template representation of the arrow as we want to not affect the actual values of the arrow
        linePosBody.Velocity = velocity;
        linePosBody.Position = position;
        linePosBody.Velocity = linePosBody.Velocity * .95f;
        
        //gets the pillar from the parent as the top part of the pillar does not have a pillar script on it, this activates its ability
        hit.transform.parent.GetComponent<Pillar>().ActivatePillarAbility(linePosBody, hit);
        position = linePosBody.Position;
        velocity = linePosBody.Velocity;
        //in this state it is used to change the arrows velocity if its changed in the activate ability, this is for trampoline pillars
        if (velocity == Vector2.zero)
        {
            return;
        }
        i++;

        Vector2 nextpos = position + velocity * Time.fixedDeltaTime + gravity * Time.fixedDeltaTime * Time.fixedDeltaTime;

        ///One of the big differences between this and the normal initial trajectory is that it uses linecastall as this is bouncing back and along more objects
        ///thus needs to still create the line renderer trajectory
        RaycastHit2D[] allHits = Physics2D.LinecastAll(position, nextpos, collidable);

        foreach (RaycastHit2D h in allHits)
        {
            ///if the current hit is check if the hit dosent have the pillar with the pillarability
            if (hit.transform != h.transform && h.transform != null)
            {
                if (h.transform.CompareTag("PillarTop"))
                {
                    Ricochet(h, i);
                }
                
            }
        }
        
 
    }

    ///Resets the linerenderer positions to empty making it invisible
    public void ResetLineRenderer()
    {
        if(lineRenderer != null)
        {
            lineRenderer.positionCount = 0;
        }
    }



}
