using UnityEngine;
using UnityEngine.UI;

public class Menus : MonoBehaviour
{
    public Image Background;
    public bool DarkMode;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The mode toggles whenever a Background exists, and without one DarkMode is left as it was.
    /// </summary>
    public void SwitchMode()
    {
        if (Background == null)
            return;

        if (DarkMode)
        {
            Background.color = Color.white;
            DarkMode = false;
        }
        else
        {
            Background.color = Color.black;
            DarkMode = true;
        }
    }
}
