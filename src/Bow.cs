/*
 * Aims and fires arrows from touch input and keeps a predicted trajectory line in step with the
 * scene. Start reads saved upgrades, hands gravity and a line length to TrajectoryLine, and
 * subscribes to GameManager events. Through those events, reloads and shots act here, and pillar,
 * bow, build, reset and goal changes redraw the line. Aim rotates the bow's parent while a touch
 * moves, Shoot launches the held arrow with a fixed power of 40, and Reload spawns the next arrow.
 */
using UnityEngine;
using System.Collections;

public class Bow : MonoBehaviour {
	public LayerMask collidable;

	public GameObject arrow;
	public GameObject arrowPrefab;
	public Transform releasePoint;
	public int arrowsAvailable;

	public AudioClip shootSound;

	public Vector2 gravity = new Vector3 (0f, -0.4f);

    public GameObject trajectoryTab;
	public bool fired = true;

	private int power = 40;
	float maxChargeSize = 6f;
	private Vector2 lastMousePos = Vector3.zero;
	private int gravityUpgradeRank = 1;
	private float gravityMultiplier = 1f;
    TrajectoryLine trajectory;


	Quaternion startRotation;
	// Use this for initialization
	void Start () {
        // The saved arrow count is loaded only when bundles remain; otherwise the Inspector value
        // stays.
        if (SaveSystem.s.GetBundles() > 0)
        {
            arrowsAvailable = PlayerPrefs.GetInt("Arrows", 1);
        }

        // The saved line rank is scaled by 200, so rank 2 gives a line length of 400.
        int length = PlayerPrefs.GetInt("LineLength", 1) * 200;


		gravityUpgradeRank = PlayerPrefs.GetInt("Gravity", 1);
		startRotation = transform.parent.rotation;
        trajectory = GetComponent<TrajectoryLine>();
        trajectory.InjectValues(gravity, length);

		GameManager.s.onArrowReload += Reload;
		GameManager.s.onShoot += Shoot;
		GameManager.s.onShoot += PlayShootAudio;
		GameManager.s.onPillarMoved += UpdateLine;
		GameManager.s.onBowMoved += UpdateLine;
		GameManager.s.onBuildPhase += UpdateLine;
		GameManager.s.onResetMeta += UpdateLine;
		GameManager.s.onGoalHit += UpdateLine;

        UpdateLine();
	}

    void FixedUpdate()
    {
        // While an arrow is in flight, the preview line is cleared on every physics step.
        if (fired)
        trajectory.ResetLineRenderer();
    }

    public void UpdateLine()
    {
        trajectory.UpdateTrajectoryLine(transform.position, releasePoint.right * CalcPowerForShot(), gravity);
    }
		
	public void PlayShootAudio(){
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (shootSound);
	}

	public void Aim(){
		if (Input.GetTouch(0).phase.Equals(TouchPhase.Ended)) {
			GameManager.s.ObjectSelected = null;
		} else {
			if(CheckForAimMovement()){
				GameManager.s.onBowMoved ();
			}
		}
    }

	public void Reload(){
		// A new arrow is spawned only once the last one was fired or is gone, so repeated reload
		// events do not stack arrows.
		if (fired || arrow == null) {
			fired = false;

			arrow = Instantiate (arrowPrefab, releasePoint.position, releasePoint.rotation);
			arrow.transform.parent = this.transform;
			arrow.transform.position = transform.position;
			print ("ArrowCreated with" + arrowsAvailable + " Left");
		}
	}

	bool CheckForAimMovement(){
		if (!Input.GetTouch (0).phase.Equals (TouchPhase.Ended)) {
			Vector2 mousePos = Input.GetTouch (0).position; 
			Vector2 worldMousePos = Camera.main.ScreenToWorldPoint (mousePos);
			float worldMouseMag = Vector2.Distance (worldMousePos, lastMousePos);

			if (worldMouseMag > .01f) {
				Vector3 rot = new Vector3 (0, 0, Mathf.Atan2 
					(worldMousePos.y - releasePoint.position.y, worldMousePos.x - releasePoint.position.x) * Mathf.Rad2Deg - 180);

				// The angle is Atan2 minus 180, so it lies in (-360, 0]. The allowed arcs are
				// -55..0 and -360..-285, and anything between them snaps to the nearer edge. For
				// example, -100 gives 185 against 45 and becomes -55, while -250 gives 35 against
				// 195 and becomes -285.
				bool isOutsideAimRange = rot.z > -285 && rot.z < -55;

				if (isOutsideAimRange) {
					if (285 + rot.z < -55 - rot.z) {
						rot.z = -285;
					} else {
						rot.z = -55;
					}
				}
				transform.parent.eulerAngles = rot;
				lastMousePos = worldMousePos;

				return true;
			}
		}
		return false;
	
	}

	private float Clamp(float value, float min, float max){
		if (value < min) {
			value = min;
		}
		if (value > max) {
			value = max;
		}
		return value;
	}

	void Shoot(){
		// With no recalls left, the out-of-bundles event replaces the shot and the arrow stays on
		// the bow.
		if (!ArrowCountDisplay.s.AreRecallsLeft ()) {
			GameManager.s.onOutOfBundles ();
			return;
		}
		float finalShot = CalcPowerForShot ();
		GameManager.s.ObjectSelected = arrow.GetComponent<Unit>();
		arrow.transform.parent = null;
		arrow.GetComponent<Arrow> ().Shoot (finalShot, gravity);
        fired = true;
		arrowsAvailable--;
		ArrowCountDisplay.s.ReduceArrows ();
	}

	private float CalcPowerForShot(){
        return power;
	}

	IEnumerator ResetAimRotation(){
		while (transform.rotation != startRotation) {
			// Halves the remaining turn every frame until the rotation exactly equals the start
			// rotation.
			transform.rotation = Quaternion.Lerp (transform.rotation, startRotation, .5f);
			yield return new WaitForEndOfFrame ();
		}
	}

}
