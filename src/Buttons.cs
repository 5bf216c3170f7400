using UnityEngine;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
    public Button button;
    public int TimesClicked = 0;


    // Start is called before the first frame update
    void Start()
    {
        // Click listeners are added in Start, so a subclass that defines its own Start would hide
        // this one and the clicks would never be counted.
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    protected virtual void OnClick()
    {
        TimesClicked++;
    }
}
