/*
 * Runs a three-stage text puzzle. A correct first answer hides Stage1 and shows Stage2, and a
 * second answer equal to the GameController's PlayerName opens FinalStage. Any wrong answer swaps
 * to RealmOfPossibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quenya : Menus
{
    public Menus RealmOfPossibility;
    public GameObject Opening;
    public GameObject Stage1;
    public GameObject Stage2;
    public GameObject FinalStage;
    public Text solutionMountDoom;

    private GameController gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void firstQuery(InputField input)
    {
        // Lowercasing makes the match case-insensitive, but surrounding spaces still fail it.
        if (input.text.ToLower().Equals("friend"))
        {
            Stage1.SetActive(false);
            Stage2.SetActive(true);
        }
        else
            gm.SwapTo(RealmOfPossibility);
    }

    public void secondQuery(InputField input)
    {
        if (input.text.ToLower().Equals(gm.PlayerName.ToLower()))
        {
            Stage2.SetActive(false);
            FinalStage.SetActive(true);
        }
        else
            FindObjectOfType<GameController>().SwapTo(RealmOfPossibility);
    }

    public void SolveMountDoom()
    {
        // Shows the code text of solution index 2.
        solutionMountDoom.text = FindObjectOfType<SolutionController>().GetSolutionText(2);
    }

}
