/*
 * Copies the attached Slider's current value into the value Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderTrack : MonoBehaviour
{
    public Text value;

    public void SetValue()
    {
        value.text = GetComponent<Slider>().value.ToString();
    }
}
