/*
 * When enabled and the GameController's Translate flag is set, replaces its Text with translation
 * in the Arial font; the translated flag stops this happening twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class translatable : MonoBehaviour
{

    public string translation;
    private bool translated = false;

    private void OnEnable()
    {
        if (FindObjectOfType<GameController>().Translate && !translated ) Translate(FindObjectOfType<GameController>().Arial);
    }

    public void Translate(Font newFont)
    {
        GetComponent<Text>().text = translation;
        GetComponent<Text>().font = newFont;
        translated = true;
    }

}
