/*
 * Holds the two portal ends, taken from its first two children, and the distance limits their
 * controllers keep to. Ends are paired so one end's local offsets map into world space at its
 * partner.
 */
using UnityEngine;

public class PortalPillar : PillarController
{
    public GameObject pillarLeft;
    public GameObject pillarRight;

    public int minDistance = 1;
    public int maxDistance = 10;

    void Awake(){
        pillarLeft = this.transform.GetChild(0).gameObject;
        pillarRight = this.transform.GetChild(1).gameObject;
       

    }


    public Vector3 GetWorldFromLocalPosition(GameObject portal, Vector3 localPos)
    {
        GameObject end = GetOtherPortal(portal);

        Vector3 worldPos = end.transform.TransformPoint(localPos);

        return worldPos;
    }
    public GameObject GetOtherPortal(GameObject portal)
    {
        GameObject endPortal; 
        // Anything that is not pillarLeft, including unrelated objects, maps to pillarLeft.
        if(portal == pillarLeft)
        {
            endPortal = pillarRight;
        } else
        {
            endPortal = pillarLeft;
        }
        return endPortal;
    }
}
