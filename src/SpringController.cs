/*
 * Hits on the body fall back to base pillar behaviour; any other hit plays the animation and sound
 * for real arrows and relaunches the arrow from the hit point along the struck transform's up at
 * speed 40.
 */
using UnityEngine;

public class SpringController : PillarController
{

    public Animator ani;
    public Transform body;
    int speed = 40;
    public override void ActivatePillarAbility(Arrow arrow, RaycastHit2D hit)
    {
        if (hit.transform == body)
        {
            base.ActivatePillarAbility(arrow, hit);
        }
        else
        {

            if (arrow.CompareTag("Arrow"))
            {
                ani.SetTrigger("Activate");
                Camera.main.GetComponent<AudioSource>().PlayOneShot(abilitySound);
            }
            arrow.Position = hit.point;
            arrow.Velocity = hit.transform.up * speed;
           
        }
    }
}
