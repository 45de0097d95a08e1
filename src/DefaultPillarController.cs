/*
 * Keeps the base pillar bounce unchanged and adds no ability of its own.
 */
using UnityEngine;

public class DefaultPillarController : PillarController {

    public override void ActivatePillarAbility(Arrow arrow, RaycastHit2D hit)
    {
        base.ActivatePillarAbility(arrow, hit);
    }

}
