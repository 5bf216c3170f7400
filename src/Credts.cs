/*
 * Runs the credits screen. Each physics step scrolls a panel upward, and once it passes the
 * destination height it returns to the main menu and restores the panel and the puzzle.
 * UpdateCredits splices the saved player list into the credits text. ProgressPuzzle tracks a
 * hidden sequence: selecting E, then L, then F turns each green and finally sets
 * GameController.Translate. Any other object resets the sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credts : Menus
{
    int Puzzle=0;
    public GameObject RoolOut;
    public Text creditsText;
    public Vector3 destination;
    public float aceleration;
    public Color textColor;
    public GameObject E, L, F;
    Vector2 StartPos;

   
    private void Awake()
    {
        StartPos = RoolOut.transform.localPosition;
    }

    public void UpdateCredits()
    {
        // The text is split at '&': the part before goes above the "Players" heading and the part
        // after goes below the list.
        string[] texts = creditsText.text.Split(new char[] { '&' });
        string students = "";
        string[] nomes = PlayerPrefs.GetString("Players").Split(new char[] { ',' });

        foreach (string name in nomes)
        {
            // For example, a saved "Larry,Ana" adds "Larry\nAna\n".
            students += name + "\n";
        }
        string text = texts[0] + "\nPlayers\n" + students + texts[1];
        creditsText.text = text;
    }

    private void FixedUpdate()
    {
        // This is checked before moving, so the reset happens on the step after the panel passes
        // destination.y.
        if (RoolOut.transform.localPosition.y > destination.y)
        {
            FindObjectOfType<GameController>().GoToMainMenu();
            RoolOut.transform.localPosition = StartPos;  
            Puzzle = 0;
        }
        // Moves aceleration units per physics step along the panel's own up direction.
        RoolOut.transform.Translate(Vector2.up * aceleration);
    }

    public void ProgressPuzzle(GameObject obj)
    {
        // Puzzle holds how many of E, L, F have been matched in order so far.
        switch (Puzzle)
        {
            case 0:      
                if (obj.Equals(E))
                {
                    E.GetComponentInChildren<Text>().color = Color.green;
                    Puzzle++;
                }
                else ResetPuzzle();
                break;
            case 1:                             
               if(obj.Equals(L))
                {
                    L.GetComponentInChildren<Text>().color = Color.green;
                    Puzzle++;
                }
                else ResetPuzzle();
                break;
            case 2:
                if(obj.Equals(F))
                {
                    F.GetComponentInChildren<Text>().color = Color.green;
                    FinishPuzzle();                   
                }
                else ResetPuzzle();
                break;
        }
    }

    public void FinishPuzzle()
    {
        FindObjectOfType<MessageSystem>().ShowMessageDefault("You have learned the language of the Elf, Quenya!");
        FindObjectOfType<GameController>().Translate = true;
    }
    public void ResetPuzzle()
    {
        Puzzle = 0;
        // Restores all three letters to textColor so no green letter is left behind.
        E.GetComponentInChildren<Text>().color = textColor;
        L.GetComponentInChildren<Text>().color = textColor;
        F.GetComponentInChildren<Text>().color = textColor;

    }
}
