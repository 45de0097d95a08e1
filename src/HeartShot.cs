/*
 * A projectile aimed at a touch point. Shoot turns it so its local right faces that point, then
 * launches it at 50 units per second. Its first trigger contact with anything not tagged Arrow
 * pops a PickUp balloon, when the contact is one, and destroys the shot.
 */
using UnityEngine;

public class HeartShot : MonoBehaviour
{
    Rigidbody2D rb;
    int shotSpeed = 50;
    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    public Vector2 Velocity
    {
        get { return rb.velocity; }
        set { rb.velocity = value; }
    }
    public void Shoot(Vector3 touchPos)
    {
        Vector3 direction = touchPos - transform.position;
        float targetAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(targetAngle, Vector3.forward);

        Fire();
    }
    void Fire()
    {
        Velocity = shotSpeed * transform.right;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Arrow")) { return; }

        if (collision.CompareTag("PickUp"))
        {
            collision.gameObject.GetComponent<PickUp>().PopBalloon();
        }

        Destroy(gameObject);
    }
}
