using UnityEngine;

public class ImpactPillarStop : MonoBehaviour{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        // Touching a PillarTop stops the ImpactController on the parent, which must exist.
        if (col.CompareTag("PillarTop"))
        {
            transform.parent.GetComponent<ImpactController>().StopMovement();
        }
    }

}
