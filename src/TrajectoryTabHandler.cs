/*
 * Keeps a tab within 10 units of a release point and draws a two-point line between them; its
 * camera move focuses on the player.
 */
using UnityEngine;

public class TrajectoryTabHandler : Unit {

	// Use this for initialization
	LineRenderer lr;
	public Transform releasePoint;
	void Start () {
        lr = GetComponent<LineRenderer>();
		lr.positionCount = 2;
	}
	
	// Update is called once per frame
	void Update () {

        // For example, a tab 15 units away is pulled back along the same direction to exactly 10
        // units.
        if(Vector3.Distance(transform.position, releasePoint.position) > 10.0f)
        {

            Vector3 vectorBetweenTabAndReleasePoint = transform.position - releasePoint.position;

            transform.position = releasePoint.position + (vectorBetweenTabAndReleasePoint.normalized * 10.0f);
        }

        lr.SetPosition(0, transform.position);
        lr.SetPosition(1, releasePoint.position);
    }

    public override void MoveCamera()
    {
        CupidController.s.MoveCamera();
        CupidController.s.SelectUnit();
    }

    
	
}
