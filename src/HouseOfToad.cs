/*
 * Runs the toad's house menu. Resting fades a panel in through MessageSystem's coroutines and
 * after restTime seconds fades it out. The toad's line is then set to a request to find Princess
 * Fly, or to a random line once she is rescued. SaveThePrincess gives the first solution text,
 * worded by whether the player rested first. Entering while carrying the fly shows her plea.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class HouseOfToad : Menus
{
    public GameObject PrincessFly;
    public GameObject RestPanel;
    public int restTime =5;
    public int exaust = 2;
    public MessageSystem ms;
    public Text message;

    public List<string> VoiceLines;

    bool PrincessRescue = false;
    bool Rested = false;

    private void Awake()
    {
         ms = FindObjectOfType<MessageSystem>();
    }
   
    private void OnEnable()
    {
        if (FindObjectOfType<Inventory>().HasItem(PrincessFly))
        {
            // Looks MessageSystem up again if Awake found none.
            if (ms == null) ms = FindObjectOfType<MessageSystem>();

            ms.ShowMessageDefault("Don't give me to King Toad Friend. He will eat me alive. I beg of you, please let me go.");
        }
    }

    void Update()
    {

    }

    public void Rest()
    {
        RestPanel.SetActive(true);
        // Started on ms, so the fade runs on the message system's object.
        ms.StartCoroutine(ms.FadeIn(RestPanel));
        Invoke("WakeUp", restTime);
        // Set right away, before WakeUp, so a rescue during the rest already gets the rested
        // wording.
        Rested = true;
    }
    
    public void WakeUp()
    {
        ms.StartCoroutine(ms.FadeOut(RestPanel));
        ms.ShowMessageDefault("You Feel Rested.");
        if (!PrincessRescue) message.text = "Now that you have rested I have a favor to ask. Have you seen princess fly, my daughter? She's been gone for too long. If you see her, would you please bring her to me?";
        else
        {
            RandomText();
        }
    }

    public void SaveThePrincess()
    {
        PrincessRescue = true;
        if(Rested)message.text = "Thank you so much fellow traveler! Princess Fly can be annoying at times, but she means well. I hope this help you in your journey. Stay Cool! "+ FindObjectOfType<SolutionController>().GetSolutionText(0);
        else message.text = "Princess Fly? How did you know she was missing. Thank you so much fellow traveler! I hope this help you in your journey. " + FindObjectOfType<SolutionController>().GetSolutionText(0);

    }

    public void RandomText()
    {
        // Each voice line is shown once, because the shown string is removed. With three lines,
        // the fourth call falls through to the else branch.
        if (VoiceLines.Count >0)
        {
            message.text = VoiceLines[Random.Range(0, VoiceLines.Count)];
            VoiceLines.Remove(message.text);
        }
        else
        {
            // After the voice lines run out come exaust farewells (2 by default), then a random
            // pick of three closing lines, the last of which repeats the solution text.
            if(exaust>0)
            {
                message.text = "Safe travels. Remember you can always rest here when you are feeling lost.";
                exaust--;

            }
            else switch (Random.Range(0, 3))
            {
                case 0:
                    message.text = "Princess Fly tells me she can read vertically. She's always surprising me that one";
                    break;
                case 1:
                    message.text = "Did you know Princess Fly can read Elf. But she didn't learn that in this realm, that's for sure.";
                    break;
                case 2:
                    message.text = "You haven't forgotten my tip have you? I will tell you again once more. " + FindObjectOfType<SolutionController>().GetSolutionText(0);
                    break;
            }
        }
    }
   
}
