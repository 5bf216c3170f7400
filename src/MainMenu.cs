/*
 * Shows the main menu. When PlayButton raises PlayBroken, it retitles itself "Fix the Menu" and
 * reveals the Options, Credits, Exit and hidden room buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainMenu : Menus
{
    public PlayButton PlayButton;
    public Button Options;
    public Button Credits;
    public Button Exit;
    public Button HiddenRoom;
    public Text Title;

    private void Awake()
    {
        PlayButton.PlayBroken.AddListener(PlayBroken);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void PlayBroken()
    {
        Title.text = "Fix the Menu";
        Options.gameObject.SetActive(true);
        Credits.gameObject.SetActive(true);
        Exit.gameObject.SetActive(true);
        HiddenRoom.gameObject.SetActive(true);
    }
}
