using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Abilities : MonoBehaviour {

    #region References

    public GameObject heartShot;

    [Header("The audioclip for the sound when it is effected by split")]
    public AudioClip splitSoundClip;
    [Header("The sound clip for when its effected by ghost talisman")]
    public AudioClip ghostSoundClip;
    [Header("The clip for the sound when it is effected by the charge talisman")]
    public AudioClip chargeSoundClip;
    [Header("The clip for the sound when it is effected by the  redirect talisman")]
    public AudioClip redirectSoundClip;
    #endregion

    #region variables
    ///Ghost Duration represents how long the ghost talisman will stay active
    ///the ghost speed represents how quick the talisman and arrow will move towards the target position
    int ghostDuration = 2;
    int ghostSpeed = 10;
    ///the charge speed represents how fast the arrow will charge at a direction the player chose
    int chargeSpeed = 40;
    ///the charge duration represents how long it will take for the arrow to stop charging
    int chargeDuration = 2;
    ///the redirect duration represents how long it will take for abbilty to take effect
    int redirectDuration = 4;
    #endregion

    // Use this for initialization
    void Start () {
        GameManager.s.onBuildPhase += ResetAbilities;
        GameManager.s.onResetMeta += ResetAbilities;
    }

    public void ResetAbilities()
    {
        StopAllCoroutines();
        if(DurationBar.s != null)
            DurationBar.s.DeActivate();
        if(AbilityLineRenderer.s != null)
            AbilityLineRenderer.s.DeActivateLine();
    }

    ///splits the arrow and creates two arrows, one aimed towards the player input and one still in its original direction
    public void HeartShot(Arrow arrow,Touch touch)
    {
        DurationBar.s.DeActivate();
        arrow.isGhostArrow = false;
        Vector2 dif = Camera.main.ScreenToWorldPoint(touch.position) - arrow.transform.position;
        dif.Normalize();
        GameObject go = Instantiate(heartShot, arrow.Position + dif, arrow.Rotation);

        go.GetComponent<HeartShot>().Shoot(Camera.main.ScreenToWorldPoint(touch.position));
        Camera.main.GetComponent<AudioSource>().PlayOneShot(splitSoundClip);

        StopAllCoroutines();
    }

    ///A coroutine that slows the arrow down drastically and makes it follow the players input for a limited time
    public void GhostArrow(Arrow arrow, Touch touch)
    {
        StopAllCoroutines();
        
        StartCoroutine(Ghost(arrow, touch));

        

    }

    ///Loop that checks the initial comparison between the arrow and touch in the beginning of the ability activation
    IEnumerator Ghost(Arrow arrow, Touch touch)
    {

        Vector2 touchPos = Vector2.zero;

        while (!GetTouchOfFinger(touch.fingerId).phase.Equals(TouchPhase.Ended))
        {
            print(touch.fingerId);
            ///If the arrow suddenly goes missing, this will happen if you fire another arrow before the ghost arrow is finished activating
            if (arrow.deadArrow || arrow == null)
            {
                AbilityLineRenderer.s.DeActivateLine();
                yield break;
            }

            touchPos = Camera.main.ScreenToWorldPoint(GetTouchOfFinger(touch.fingerId).position);

            AbilityLineRenderer.s.DrawLineToArrow(touchPos, arrow.Position);

            yield return new WaitForEndOfFrame();

        }

        AbilityLineRenderer.s.DeActivateLine();
        DurationBar.s.Activate(ghostDuration, arrow);
        
         touchPos = Camera.main.ScreenToWorldPoint(GetTouchOfFinger(touch.fingerId).position);
         

        arrow.isGhostArrow = true;
        float timeGhosting = 0;
        Vector2 dir = touchPos - arrow.Position;
        Vector2 origVelocity = arrow.Velocity;
        while (timeGhosting <= ghostDuration )
        {
            if (arrow.deadArrow || arrow == null  || Vector3.Distance(arrow.Position , touchPos) < .3f)
            {
                DurationBar.s.DeActivate();
                arrow.Velocity = origVelocity;
                arrow.isGhostArrow = false;
                if (Physics2D.OverlapCircle(arrow.Position,0,arrow.collidableMask))
                {
                    print("arrow has been caught inside an object!!!");
                    arrow.deadArrow = true;
                    arrow.Velocity = Vector3.zero;
                    if (arrow.CompareTag("Arrow"))
                    {
                        GameManager.s.onEndAttempt(arrow);
                    }
                    print(Physics2D.OverlapCircle(arrow.Position, 0, arrow.collidableMask).name + " OVERLAPPED!!!");
                }
                yield break;
            }
            timeGhosting += Time.fixedDeltaTime;
            arrow.Velocity = dir.normalized * ghostSpeed;
            print("ghost coro " + arrow.Position + " arrow pos: Touch -  " + touchPos);

            yield return new WaitForFixedUpdate();
        }

        arrow.isGhostArrow = false;
        arrow.Velocity = origVelocity;
        if (Physics2D.OverlapCircle(arrow.Position, 0, arrow.collidableMask))
        {
            print("arrow has been caught inside an object!!!");
            arrow.deadArrow = true;
            arrow.Velocity = Vector3.zero;
            if (arrow.CompareTag("Arrow"))
            {
                GameManager.s.onEndAttempt(arrow);
            }
            print(Physics2D.OverlapCircle(arrow.Position, 0, arrow.collidableMask).name + " OVERLAPPED!!!");
        }
        yield break;
    }
    ///the ability started by the talisman, ie this is called when the arrow is chosen by arrow manager
    public void ChargeArrow(Arrow arrow, Touch touch)
    {
        arrow.isGhostArrow = false;
        StopAllCoroutines();
        StartCoroutine(Charge(arrow, touch));

        
    }
    ///The distinct comparisons for the charge stage, this is so that at the end the charge will launch off towards the target position
    ///in the beginning it will show the path of the line
    IEnumerator Charge(Arrow arrow, Touch touch)
    {
        Vector2 touchPos = Vector2.zero;

        while (!GetTouchOfFinger(touch.fingerId).phase.Equals(TouchPhase.Ended))
        {
            print(touch.fingerId);
            ///If the arrow suddenly goes missing, this will happen if you fire another arrow before the ghost arrow is finished activating
            if (arrow.deadArrow || arrow == null)
            {
                AbilityLineRenderer.s.DeActivateLine();
                yield break;
            }

            touchPos = Camera.main.ScreenToWorldPoint(GetTouchOfFinger(touch.fingerId).position);

            AbilityLineRenderer.s.DrawLineToArrow(touchPos, arrow.Position);

            yield return new WaitForEndOfFrame();

        }

        AbilityLineRenderer.s.DeActivateLine();
        DurationBar.s.Activate(chargeDuration, arrow);

        touchPos = Camera.main.ScreenToWorldPoint(GetTouchOfFinger(touch.fingerId).position);
        float timeCharging = 0;

        Vector2 dir = touchPos - arrow.Position;

        arrow.Velocity = dir.normalized * chargeSpeed;

        while (timeCharging <= chargeDuration)
        {
            if (arrow.deadArrow || arrow == null)
            {
                DurationBar.s.DeActivate();
                yield break;
            }
            timeCharging += Time.fixedDeltaTime;
            print("charge coro " + arrow.Position + " arrow pos ");

            yield return new WaitForFixedUpdate();
        }
    }
    ///Steers the arrow towards the touch position for a limited time while the talisman is held
    public void RedirectArrow(Arrow arrow, Touch touch)
    {

        DurationBar.s.Activate(redirectDuration, arrow);
        arrow.isGhostArrow = false;

        StopAllCoroutines();

        StartCoroutine(ProcessSlowAndRedirect(arrow, touch));
    }

    ///This coroutine steers the arrow towards the touch position while you still hold the talisman, when you let go it stops,
    ///the arrow's speed is capped while it is being redirected
    IEnumerator ProcessSlowAndRedirect(Arrow arrow, Touch touch)
    {
        int touchID = touch.fingerId;
        float timeActivated = 0.0f;

        while (timeActivated <= redirectDuration)
        {
            //stops the ability when the arrow is gone or the player lets go of the touch
            if (arrow.deadArrow || arrow == null || GetTouchOfFinger(touchID).phase == TouchPhase.Ended)
            {
                DurationBar.s.DeActivate();
                yield break;
            }

            timeActivated += Time.fixedDeltaTime;

            if (Input.touchCount > 0)
            {

                Vector2 clickPos = GetTouchOfFinger(touchID).position;
                clickPos = Camera.main.ScreenToWorldPoint(clickPos);

                Vector2 dir = clickPos - arrow.Position;

                arrow.Velocity += dir.normalized * 30 * Time.fixedDeltaTime;

                if (GetTouchOfFinger(touchID).phase == TouchPhase.Began)
                {
                    //preset the arrow velocity before iterations
                    arrow.Velocity = dir.normalized * 30;

                }

                if(arrow.Velocity.magnitude > 30.0f)
                {
                    arrow.Velocity = dir.normalized * 30;
                }
                print("processing slow and redirect");
            }

            yield return new WaitForFixedUpdate();
        }

        print("time normalized");

    }

    ///The touch of the given finger this frame, which need not be at the same index as its finger id;
    ///once that finger has left the screen it counts as ended
    Touch GetTouchOfFinger(int fingerId)
    {
        foreach (Touch t in Input.touches)
        {
            if (t.fingerId == fingerId)
                return t;
        }
        return new Touch { fingerId = fingerId, phase = TouchPhase.Ended };
    }

}
