using UnityEngine;

/// <summary>
/// Shows the time left of an ability as the bar's width; it hides when the time is up or the arrow is gone.
/// </summary>
public class DurationBar : MonoBehaviour {

    public static DurationBar s;

    float duration;
    float timeLeft;
    Arrow arrow;

    void Awake () {
        s = this;
    }

    void Start () {
        gameObject.SetActive(false);
    }

    void Update () {
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0 || arrow == null)
        {
            DeActivate();
            return;
        }
        transform.localScale = new Vector3(timeLeft / duration, 1, 1);
    }

    public void Activate (float duration, Arrow arrow) {
        this.duration = timeLeft = duration;
        this.arrow = arrow;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
    }

    public void DeActivate () {
        gameObject.SetActive(false);
    }
}
