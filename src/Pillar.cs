/*
 * Base pillar behaviour: an arrow that hits it plays the default sound and is moved to the hit
 * point and mirrored about the surface normal.
 */
using UnityEngine;

public abstract class Pillar : Unit
{
    
    public AudioClip defaultSound;
    public AudioClip abilitySound;

    public virtual void ActivatePillarAbility(Arrow arrow, RaycastHit2D hit)
    {
        //Set this to whatever pillars default sound is
        if (arrow.CompareTag("Arrow"))
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(defaultSound);
        }
        arrow.Position = hit.point;

        Vector2 normal = hit.normal;

        // Speed is kept: velocity (3, -4) on normal (0, 1) becomes (3, 4).
        Vector2 r = Vector2.Reflect(arrow.Velocity.normalized, normal);

        r.Normalize();

        arrow.Velocity = r * arrow.Velocity.magnitude;
    }

}
