/*
 * Each time it is enabled, it hides all four optional panels, picks one of two titles, and shows
 * each panel independently with its own chance: one in three for HouseOfToad and Multiplayer, one
 * in four for Quenya, one in two for Dancer. Null fields are skipped everywhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class RealmOfPossibilities : Menus
{

    public Text Title;
    public GameObject HouseOfToad;
    public GameObject Quenya;
    public GameObject Multiplayer;
    public GameObject Dancer;

    private void Awake()
    {
        HideAll();
    }

    private void OnEnable()
    {
        HideAll();

        // Both branches check Title, so a missing Title only skips the text.
        if (Random.Range(0, 2) == 0 && Title != null)
            Title.text = "Realm of Possibility";
        else if (Title != null)
            Title.text = "Realm of Probability";

        if (Random.Range(0, 3) == 0 && HouseOfToad != null)
            HouseOfToad.SetActive(true);
        if (Random.Range(0, 4) == 0 && Quenya != null)
            Quenya.SetActive(true);
        if (Random.Range(0, 3) == 0 && Multiplayer != null)
            Multiplayer.SetActive(true);
        if (Random.Range(0, 2) == 0 && Dancer != null)
            Dancer.SetActive(true);
    }

    public void HideAll()
    {
        if (Quenya != null)
            Quenya.SetActive(false);
        if (HouseOfToad != null)
            HouseOfToad.SetActive(false);
        if (Multiplayer != null)
            Multiplayer.SetActive(false);
        if (Dancer != null)
            Dancer.SetActive(false);
    }
}
