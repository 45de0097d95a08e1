/*
 * Repeatedly moves a pillar down its local down axis until it hits an Obstruction, waits, slides
 * back to its start, and waits again. The cycle begins 1 second after Start. Transit and
 * ReturnToStartPos each hand over to DelayNextTransit, which flips the state and clears the
 * collision flag before launching the other one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrushingPillar : MonoBehaviour
{
    private enum State { Transit, Reset }

    State currentState;

    private Vector3 startPos;
    private bool collided;

    private float speed = 10;
    private float delayTime = .2f;
    private float initialDelayTime = 1f;

    void Start()
    {
        startPos = transform.position;

        Invoke("StartTransit", initialDelayTime);

    }

    void StartTransit()
    {
        StartCoroutine(Transit());

    }


    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("Obstruction"))
        {
            collided = true;
        }
    }

    IEnumerator DelayNextTransit()
    {

        float timeOfDelay = Time.time;

        while (Time.time < timeOfDelay + delayTime)
        {
            yield return new WaitForEndOfFrame();
        }

        // currentState begins as Transit, so the first delay switches to Reset and sends the
        // pillar home.
        currentState = currentState == State.Reset ? State.Transit : State.Reset;
        collided = false;
        if (currentState == State.Reset)
        {
            StartCoroutine(ReturnToStartPos());
        }
        else
        {
            StartCoroutine(Transit());
        }
    }


    IEnumerator Transit()
    {       
        while(!collided)
        {

            // Each physics step moves a fraction of speed times the step length along one unit of
            // down. At a speed of 10 and a 0.02 s step, that is 0.2 units per step.
            transform.position = Vector3.Lerp(transform.position, 
                transform.position - transform.up, speed * Time.fixedDeltaTime);
            
            yield return new WaitForFixedUpdate();
        }

        StartCoroutine(DelayNextTransit());
    }

    IEnumerator ReturnToStartPos()
    {
        while (transform.position != startPos)
        {

            // Lerp never lands exactly on the start, so the pillar snaps home once it is within
            // 0.1.
            if (Vector3.Distance(transform.position, startPos) < .1f)
            {
                transform.position = startPos;
                break;
            }
            transform.position = Vector3.Lerp(transform.position, 
                startPos, speed/2 * Time.fixedDeltaTime);
            
            yield return new WaitForFixedUpdate();
        }

        StartCoroutine(DelayNextTransit());
    }
}
