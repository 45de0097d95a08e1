/*
 * Stops every arrow that hits it. A real arrow is also pushed two fixed steps further along its
 * flight plus gravity, marked dead and made kinematic, and ends the attempt unless the goal was
 * hit.
 */
using UnityEngine;

public class Wall_Wood : Wall_Metal
{
    public override void ActivatePillarAbility(Arrow arrow, RaycastHit2D hit)
    {
        if(arrow.CompareTag("Arrow"))
        {            
            
            arrow.Position = arrow.Position + arrow.Velocity.normalized * (arrow.Velocity.magnitude * Time.fixedDeltaTime)*2 + (GameManager.s.Player._bow.gravity * Time.fixedDeltaTime*2);
            arrow.deadArrow = true;
            arrow.rb.isKinematic = true;
            if(!Goal.s.hit)
                GameManager.s.onEndAttempt.Invoke(arrow);
        }
        arrow.Velocity = Vector3.zero;
    }
}
