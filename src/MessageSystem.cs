/*
 * Shows a text message on a board object by fading its Image in, then after a delay fading it out
 * and deactivating it. Each show call cancels the pending hide and stops the running fade, so a
 * newer message restarts both the timer and the fade-in from zero alpha. The fade field holds
 * whichever fade coroutine was started last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageSystem : MonoBehaviour
{
    public GameObject MessageBoard;
    public int DefaultDuration = 3;
    Coroutine fade;
    void Awake()
    {
        
    }

    public void ShowMessage(string message, float duration = 5)
    {
        MessageBoard.GetComponentInChildren<Text>().text = message;
        // Cancelling before rescheduling means only the latest message's duration counts.
        CancelInvoke("HideMessage");
        if (fade != null) StopCoroutine(fade);
        fade = StartCoroutine(FadeIn(MessageBoard));
        Invoke("HideMessage", duration);
    }

    public void ShowMessageDefault(string message)
    {
        MessageBoard.GetComponentInChildren<Text>().text = message;
        CancelInvoke("HideMessage");
        if (fade != null) StopCoroutine(fade);
        fade = StartCoroutine(FadeIn(MessageBoard));
        Invoke("HideMessage", DefaultDuration);
    }

    public void HideMessage()
    {
        StopCoroutine(fade);
        fade = StartCoroutine(FadeOut(MessageBoard));
    }

    public IEnumerator FadeOut(GameObject toFade)
    {
        var img = toFade.GetComponent<Image>();
        var tmpColor = img.color;

        while (img.color.a > 0)
        {
            tmpColor = img.color;
            // Alpha drops by half of each frame's elapsed time, so a full fade from 1 takes about
            // two seconds.
            tmpColor.a -= Time.deltaTime / 2;
            img.color = tmpColor;

            yield return null;
        }

        // The board is deactivated only once alpha reaches zero or below.
        toFade.SetActive(false);

        yield return null;
    }

    public IEnumerator FadeIn(GameObject toFade)
    {
        var img = toFade.GetComponent<Image>();
        toFade.SetActive(true);

        var tmpColor = img.color;
        tmpColor.a = 0;
        img.color = tmpColor;

        while (img.color.a < 1)
        {
            tmpColor = img.color;
            tmpColor.a += Time.deltaTime / 2;
            img.color = tmpColor;

            yield return null;
        }

        yield return null;
    }
}
