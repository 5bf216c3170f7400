using UnityEngine;
using UnityEngine.UI;

public class Options : Menus
{
    public Slider Audio;
    public Slider Video;
    public Slider FOV;
    public Slider Dificulty;
    public Slider Bananas;

    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Options validation is not done here; slider combinations are checked in
    /// SolutionController.ValidateSolution.
    /// </summary>
    public void CheckPuzzle()
    {
 


    }
}
