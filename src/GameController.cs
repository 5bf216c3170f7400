/*
 * Switches menus and holds shared state. currentMenu keeps the one active menu, and a swap
 * deactivates it before activating the next. setName adds the player name to the saved
 * comma-separated Players list and seeds Unity's random generator from it. ObjectOver raycasts the
 * UI at the mouse so other scripts can find what is under the pointer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameController : MonoBehaviour
{
    public List<Menus> MenusList;
    public Menus MainMenu;
    public Menus currentMenu;
    public string PlayerName;
    public Font Arial;
    public bool Translate = false;

    private void Awake()
    {
        // FindObjectsOfType skips inactive objects, so the first active Canvas with a Menus
        // component becomes the current menu.
        foreach (Canvas canvas in FindObjectsOfType<Canvas>())
        {
            if (canvas.GetComponent<Menus>() != null && canvas.gameObject.activeInHierarchy)
            {
                currentMenu = canvas.GetComponent<Menus>();
                break;
            }         
        }
    }
    // Update is called once per frame
    void Update()
    {
      
    }
    public void SwapTo(Menus menu)
    {
        
        currentMenu.gameObject.SetActive(false);
        currentMenu = menu;
        menu.gameObject.SetActive(true);      
    }

    public void GoToMainMenu()
    {
        currentMenu.gameObject.SetActive(false);
        currentMenu = MainMenu;
        MainMenu.gameObject.SetActive(true);
    }

    public void ToggleModes()
    {
        foreach (Menus menus in MenusList)
        {
            menus.SwitchMode();
        }
    }
    public void setName(GameObject input)
    {
        PlayerName = input.GetComponent<InputField>().text.Trim();
        // For the name "Ana", the first save gives "Larry,Ana", and later names are appended after
        // it.
        string playerList=PlayerPrefs.GetString("Players", "Larry")+","+PlayerName;
        PlayerPrefs.SetString("Players", playerList);
        // Non-numeric names fail to parse and leave seed 0, so they all share one random sequence,
        // while "42" seeds 42.
        int.TryParse(PlayerName, out int seed);       
        Random.InitState(seed);
        Destroy(input);
    }

    public static GameObject ObjectOver(string tag = "")
    {
        PointerEventData pointer_event_data = new PointerEventData(EventSystem.current);
        pointer_event_data.position = Input.mousePosition;
        List<RaycastResult> raycast_results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointer_event_data, raycast_results);
        if (raycast_results.Count > 0)
        {
            foreach (RaycastResult result in raycast_results)
            {
                // With no tag, this returns the first hit in RaycastAll's sorted order. Otherwise
                // it returns the first hit with that tag, or null if none match.
                if (tag.Equals(""))return result.gameObject;              
                if (result.gameObject.tag == tag) return result.gameObject;
            }
        }
        return null;
    }
}
