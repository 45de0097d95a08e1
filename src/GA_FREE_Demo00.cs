/*
 * Turns off automatic GUI animation on wake, then slides the middle-center panel in, holds it
 * three seconds, slides it out, waits half the given delay and loads the next demo scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GA_FREE_Demo00 : MonoBehaviour
{
    void Awake()
    {
        if (enabled)
        {
            GUIAnimSystemFREE.Instance.m_AutoAnimation = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(ShowText(1f));
    }

    // Update is called once per frame
    void Update()
    {

    }

    private IEnumerator ShowText(float Delay)
    {
        GameObject go = GameObject.Find("Panel (Middle Center)");
        if (go)
        {
            GUIAnimSystemFREE.Instance.MoveIn(go.transform, true);
        }
        // Wait for 3 seconds
        yield return new WaitForSeconds(3);

        if (go)
        {
            GUIAnimSystemFREE.Instance.MoveOut(go.transform, true);
        }
        // With the 1-second delay passed from Start, this waits 0.5 seconds.
        yield return new WaitForSeconds(Delay / 2);

        SceneManager.LoadScene("GA FREE - Demo01 (960x600px)");
    }
}
