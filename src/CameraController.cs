/*
 * Drives the main camera for touch panning, pinch zooming and a smooth return to its starting
 * view. All of this is held inside a rectangle measured once in Awake. Callers invoke MoveCamera
 * and Zoom each step. FixedUpdate clears the moving and zooming flags when no finger is down and
 * pushes the view back inside the rectangle, and the CameraPosition setter does the same on every
 * write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour {
	public static CameraController s;

	private Camera c;
	public float perspectiveZoomSpeed = 0.0010f; // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.00001f;
	public float zoomMin = 8f;
	public float zoomMax = 18f;

	private Vector3 startPos;

	private Transform objectToFollow;

	public Vector3 CameraPosition{
		get{
			return transform.position;
		}
		set{
			transform.position = value;
			KeepCameraWithinBounds ();
		}
	}

	public float OrthoSize{
		get{
			return c.orthographicSize;
		}
		// Values outside zoomMin..zoomMax are ignored rather than clamped, so the size keeps its
		// old value.
		set{
			if (value <= zoomMax && value >= zoomMin) {
				c.orthographicSize = value;
			}
		}
	}
	private Transform lookAtObject;

	public bool isControlling;
	public bool moving;
	public bool zooming;
	public Bounds maxBounds;

	/// <summary>
	/// Only the first instance becomes s and records startPos, but every instance sets c and
	/// measures maxBounds from the camera's size at load.
	/// </summary>
	void Awake(){
		if (s == null) {
			s = this;
			startPos = transform.position;
		}
		c = Camera.main;

		maxBounds = OrthographicBounds (c);
	}

	void Start () {
		
	}

	void FixedUpdate () {
		if (Input.touchCount == 0) {
			zooming = false;
			moving = false;
		}
		KeepCameraWithinBounds ();
	}

	public Bounds OrthographicBounds(Camera camera)
	{
		// The view rectangle is centred 10 units right of the camera and padded by 10 on each
		// side. At size 18 and 16:9, the view is 64 by 36, giving extents of 32 and 18, which
		// widen to 42 and 28.
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float cameraHeight = camera.orthographicSize * 2;
		Bounds bounds = new Bounds(camera.transform.position + Vector3.right*10,
			new Vector3(cameraHeight * screenAspect, cameraHeight, 0));

		float margin = 10f;
		Vector3 ext = bounds.extents;
		ext.x += margin;
		ext.y += margin;
		bounds.extents = ext;

		return bounds;
	}

	public void MoveCamera(){
		Vector3 curPoint = Input.GetTouch (0).deltaPosition;
		curPoint.z = 0;
		// The pixel drag is negated so the scene follows the finger, and it is scaled by the fixed
		// step.
		c.transform.position += (-curPoint * Time.fixedDeltaTime);


	}

	public void ResetCamera(){
		print ("Activated reset camera");
		// Stopping other coroutines first keeps two resets from pulling the camera at the same
		// time.
		StopAllCoroutines ();
		StartCoroutine (ResetCameraToStart ());

	}

	IEnumerator ResetCameraToStart(){
		Vector3 pos = startPos;
		pos.z = transform.position.z;
		Vector3 lastPos = Vector3.zero;
		while (c.orthographicSize != zoomMax || transform.position != pos || GameManager.s.ObjectSelected == null) {
			
			c.orthographicSize = Mathf.Lerp (c.orthographicSize, zoomMax, 10 * Time.fixedDeltaTime);
			CameraPosition = Vector3.Lerp (CameraPosition, pos, 5 * Time.fixedDeltaTime);

			KeepCameraWithinBounds ();

			// The loop usually ends here: the camera snaps to the start and stops when it is
			// within 0.1 of the start, when any touch appears, or when its position has stopped
			// changing.
			if (Vector3.Distance (pos, CameraPosition) < .1f || Input.touchCount > 0 || CameraPosition == lastPos) {
				CameraPosition = pos;
				break;
			}
			lastPos = CameraPosition;
			yield return new WaitForFixedUpdate ();
		}

		yield break;
	}

	public bool isPointWithinMaxBounds(Vector3 pos){
		pos.z = CameraPosition.z;
		if (maxBounds.Contains (pos)) {
			return true;
		}
		return false;
	}

	void KeepCameraWithinBounds(){
		Vector3 camMin = c.ViewportToWorldPoint (new Vector3(0,0,0));
		Vector3 camMax = c.ViewportToWorldPoint (new Vector3(1,1,0));

		// Each corner is checked on its own. The camera moves by however far the lower-left corner
		// lies past the lower bound on each axis, and the upper-right corner is handled the same
		// way against the upper bound.
		if (!maxBounds.Contains (camMin)) {
			Vector3 boundMin = maxBounds.center - maxBounds.extents;
			Vector3 valToMove = Vector3.zero;

			if (camMin.x < boundMin.x) {
				valToMove.x = boundMin.x - camMin.x;
			}
			if (camMin.y < boundMin.y) {
				valToMove.y = boundMin.y - camMin.y;
			}

			Vector3 newPos = transform.position += valToMove;
			transform.position = Vector3.Lerp (
                transform.position, newPos, 5 * Time.fixedDeltaTime
			);
		}

		if (!maxBounds.Contains (camMax)) {
			Vector3 boundMax = maxBounds.center + maxBounds.extents;
			Vector3 valToMove = Vector3.zero;

			if (camMax.x > boundMax.x) {
				valToMove.x = boundMax.x - camMax.x;
			}
			if (camMax.y > boundMax.y) {
				valToMove.y = boundMax.y - camMax.y;
			}

			Vector3 newPos = transform.position += valToMove;
			transform.position = Vector3.Lerp (
				transform.position, newPos, 5 * Time.fixedDeltaTime
			);
		}
	}

	public void Zoom(){
		Touch touchZero = Input.GetTouch(0);
        Touch touchOne = Input.GetTouch(1);

		Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
		Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

		float prevTouchDiff = (touchZeroPrevPos - touchOnePrevPos).magnitude;
		float touchDiff = (touchZero.position - touchOne.position).magnitude;

		// A positive diff means the fingers moved closer, which grows the size and zooms out. The
		// result is then clamped to zoomMin..zoomMax.
		float diff = prevTouchDiff - touchDiff;

		if (c.orthographic) {
			c.orthographicSize += diff * orthoZoomSpeed * Time.fixedDeltaTime;
			c.orthographicSize = Mathf.Min (zoomMax, Mathf.Max (Camera.main.orthographicSize, zoomMin));
		}
	}
}
