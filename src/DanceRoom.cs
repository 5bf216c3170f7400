/*
 * Drifts the menu background toward random colors. Each physics step moves an RGB vector on a
 * 0–255 scale part of the way to its goal and applies it to the inherited Background image. A new
 * goal is picked once the color is within dist of the current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanceRoom : Menus
{
    Color cor;
    Image BgImage;
    Vector3 goalColorVector;
    Vector3 bgVector;
    float interpolateR;
    float interpolateG;
    float interpolateB;
    public int power = 10;
    public float dist = 1;
       // Start is called before the first frame update
    void Start()
    {

        BgImage = Background.GetComponent<Image>();
        // This is the integer overload, so each channel is 0..254.
        interpolateR = Random.Range(0, 255);
        interpolateG = Random.Range(0,255);
        interpolateB = Random.Range(0, 255);
        goalColorVector = new Vector3(interpolateR, interpolateG, interpolateB);
        Debug.Log(goalColorVector);
    }

    private void FixedUpdate()
    {
        
        if(Vector3.Distance(bgVector, goalColorVector)<dist)
        {
            interpolateR = Random.Range(0, 255);
            interpolateG = Random.Range(0, 255);
            interpolateB = Random.Range(0, 255);
            goalColorVector = new Vector3(interpolateR, interpolateG, interpolateB);
            Debug.Log(goalColorVector);
        }
        // In FixedUpdate, deltaTime is the fixed step. At 0.02 s and power 10 the color covers 20%
        // of the remaining gap each step, starting from black.
        bgVector = Vector3.Lerp(bgVector, goalColorVector, Time.deltaTime * power);
       
        BgImage.color = new Color(bgVector.x / 255f, bgVector.y / 255f, bgVector.z / 255f, 1f);
    }

    
}
