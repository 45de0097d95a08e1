/*
 * Sets the red, green or blue channel of a color from a value, or picks a random color on click.
 * The color lives on the object's Renderer material if it has one, otherwise on its Light.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler
{
    void OnEnable()
    {
    }

    public void SetRed(float value)
    {
        OnValueChanged(value, 0);
    }

    public void SetGreen(float value)
    {
        OnValueChanged(value, 1);
    }

    public void SetBlue(float value)
    {
        OnValueChanged(value, 2);
    }

    /// <summary>
    /// Channels 0, 1 and 2 are red, green and blue in the Color indexer, so only that channel
    /// changes and the others keep their current values.
    /// </summary>
    public void OnValueChanged(float value, int channel)
    {

        // The Renderer is checked before the Light in both read and write, so an object with both
        // only changes its material.
        Color color = Color.white;
        // edit color
        if (GetComponent<Renderer>() != null)
        {


            color = GetComponent<Renderer>().material.color;

        }
        // is light
        else if (GetComponent<Light>() != null)
        {


            color = GetComponent<Light>().color;
        }
        // edit the channel
        color[channel] = value;
        // update color
        if (GetComponent<Renderer>() != null)
        {


            GetComponent<Renderer>().material.color = color;

        }
        // is light
        else if (GetComponent<Light>() != null)
        {


            GetComponent<Light>().color = color;

        }
    }

    public void OnPointerClick(PointerEventData data)
    {

        if (GetComponent<Renderer>() != null)
        {
            // Each of red, green and blue gets Random.value in 0 to 1, with alpha fixed at 1 so
            // the result is opaque.
            GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1);
        }
        // is light
        else if (GetComponent<Light>() != null)
        {


            GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1);

        }
    }
}
