using UnityEngine;

[ExecuteInEditMode]
public class BuildEditMode : MonoBehaviour {
	public float depth = 0;
	public float snapValue = 3f; //the bigger the value, the bigger the snap, can't be 0 though!

	void Update () {
		// Runs in the editor too; with snapValue 3, x 4.2 snaps to 3 and x 5 to 6.
		float snapVal = 1f / snapValue;

		float xPos = Mathf.Round (transform.position.x * snapVal) / snapVal;
		float yPos = Mathf.Round (transform.position.y * snapVal) / snapVal;
		float zPos = depth;
		transform.position = new Vector3 (xPos,yPos,zPos);
	}
}
