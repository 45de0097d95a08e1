/*
 * Moves a platform between copied points in fixed steps, pausing delayTime seconds at each one.
 * Run places it, InitPlatform starts Transit after initialDelay, and Transit and DelayNextTransit
 * then start each other. After each pause, the first mode flag set, checked as cycled, conveyor
 * then linear, updates the indices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Platform : MonoBehaviour {

    public int speed = 5;
    public float delayTime;
    public float initialDelay;
    public bool facePosition;
    //Transition Types
    //--------------------------------
    //Going straight across with looping (A to b to C and back to A)
    public bool cycledTransit;
    //Going straight across, then jumping back to the start
    public bool conveyorTransit;
    //Going straight across, then reversing the route

    public bool linearTransit;
    //-------------------------------

    List<Vector3> positions;
    int startPosition;
    int currentPosition;
    int nextPosition = 1;
    int indexLength;

    /// <summary>
    /// Run expects startPosition below the last index, because the first target is startPosition +
    /// 1.
    /// </summary>
    public void Run(int startPosition, List<Vector3> _positions) {
        //Setup
        positions = new List<Vector3>(_positions);
        currentPosition = startPosition;
        nextPosition = currentPosition + 1;
        indexLength = positions.Capacity;
        
        transform.position = positions[currentPosition];

        Invoke("InitPlatform", initialDelay);
    }

    void InitPlatform() {
        StartCoroutine("Transit");
    }


    IEnumerator Transit() {

        // MoveTowards never overshoots, so the platform lands exactly on the target and this loop
        // ends.
        while (transform.position != positions[nextPosition])
        {
            transform.position = Vector3.MoveTowards(transform.position, positions[nextPosition], speed * Time.fixedDeltaTime);
            yield return new WaitForFixedUpdate();
            
        }
        StartCoroutine("DelayNextTransit");
    }

    IEnumerator DelayNextTransit() {

        float timeOfDelay = Time.time;
        while( Time.time < timeOfDelay + delayTime)
        {
            if (facePosition)
            {
                // It turns toward the point after next; at the last point with cycling on,
                // nextPosition is set to 0 instead.
                if (nextPosition + 1 != indexLength)
                    FaceTowardPosition(positions[nextPosition + 1], delayTime * 15 * Time.deltaTime);
                else if (cycledTransit)
                    nextPosition = 0;
            }
            yield return new WaitForFixedUpdate();
        }

        if (cycledTransit)
            CycledTransit();
        else if (conveyorTransit)
            ConveyorTransit();
        else if (linearTransit)
            LinearTransit();

        StartCoroutine("Transit");
    }

    void CycledTransit() {
        
        currentPosition++;

        // With 3 points from 0, reaching 1 sets next to 2, reaching 2 sets next to 0, and reaching
        // 0 wraps current from 3 to 0 with next 1.
        if (currentPosition == indexLength)
            currentPosition = 0;

        // if it's about to loop around it now cancels out the next 
        //position for it to just load the loop around position, this
        //is so it does not wait for an extra loop of delayTime.
        if (currentPosition >= indexLength - 1)
        {
            nextPosition = 0;
        }
        else
            nextPosition++;
    }

    void ConveyorTransit() {

        currentPosition++;

        // With 3 points, reaching index 2 makes currentPosition 2, so the platform jumps back to
        // point 0 and heads for 1.
        if (currentPosition == indexLength -1 )
        {
            currentPosition = 0;
            transform.position = positions[currentPosition];
            nextPosition = 1;
            
        }
        else
            nextPosition++;

    }


    void FaceTowardPosition(Vector3 pos ,float time) {

        Vector3 diff = pos - transform.position;

        float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        Quaternion quat = Quaternion.AngleAxis(rot_z, Vector3.forward);
        // With delayTime 1 and a 0.02 s frame, the Slerp factor is 0.3.
        transform.rotation = Quaternion.Slerp(transform.rotation, quat, time);
    }

    void LinearTransit() {
        currentPosition++;

        print(positions.Capacity);

        if (currentPosition >= indexLength - 1)
        {
            List<Vector3> newPositions = new List<Vector3>();
            for (int i = 0; i < indexLength; i++)
            {
                // After reversal, currentPosition 0 is where the platform already stands.
                newPositions.Add(positions[indexLength - i - 1]);
            }

            positions = newPositions;
            currentPosition = 0;
            nextPosition = 1;

        }
        else
            nextPosition++;
    }

}
