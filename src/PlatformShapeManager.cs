/*
 * Collects its children's positions as a route and starts each listed platform on it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformShapeManager : MonoBehaviour {

    public List<Platform> platforms;
    public List<int> platformStartPositions;
    public List<Vector3> positions = new List<Vector3>();

    void Awake() {
        //the children of this object mark the points the platforms travel between
        for (int i = 0; i < transform.childCount; i++)
        {
            positions.Add(transform.GetChild(i).transform.position);
        }

        for (int i = 0; i < platforms.Count; i++)
        {
            // platformStartPositions is indexed in parallel with platforms, so it must be at least
            // as long.
            int startPosition = platformStartPositions[i];
            // Each platform copies the list, so later changes here do not reach it.
            platforms[i].Run(startPosition, positions);
        }
    }

    void Update() {

    }
}
