/*
 * Runs an automated opponent box built on BoxMash. Connecting animates a "..." label until a
 * random roll succeeds. Connect then names the box from a static pool of fixed names plus the
 * saved player list. StartRound launches the Play coroutine, which spawns coins at random
 * intervals with no delay gate. ResetGame or Stop halts it by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoxMashIA : BoxMash
{
    public bool playing;
    public new void Awake()
    {
        // Names is static, so the saved players are added to the one pool shared by every
        // instance.
        Names += "," + PlayerPrefs.GetString("Players");
    }

    public bool conecting = false;
    public bool conected = false;
    public static string Names = "Random, Skye, Jakub, Borys, Junior, Eliott, Killian, Baran, Seamus, Gia, Parris, Aryaan, Leigha, Eben, Stefano, Eilish, Rianna, Fatma, Lilly-Rose, Leah, God, Mitchell, Dora, Nicolle, Mario, Alexandre, Roberto, Luiz, Luis, Felipe, Julia, Alice, Valentina, Maria, Jucinda, Rodrigo, Mai, Brad, Hywel, Jaylen, Tatiana, Nelson, Eli, Aubree, Blade, Millie-Rose, Lowri, Mallory, Aqib, Muna, Kason, Madeeha, Sonnie, Shanon, Annalies";

    private void OnEnable()
    {
        Nome.text = "...";
        conected = false;
    }

    public void Connect()
    {
        // Once connected, later calls keep the current name.
        if (conected) return;
        string[] nomes = Names.Split(new char[] { ',' });

         Nome.text = nomes[Random.Range(0, nomes.Length - 1)];
        while(!(Nome.text.Length>2))Nome.text = nomes[Random.Range(0, nomes.Length - 1)];
        
        conected = true;
        conecting = false;
    }

    /// <summary>
    /// The caller must set conecting to true before starting this. Every half second of real time
    /// it adds a dot and clears the label at four, so it cycles ".", "..", "...", "". With a 1 in
    /// 15 chance (a roll of 1 out of 0..14) it calls Connect and stops.
    /// </summary>
    public IEnumerator Connecting()
    {
        Nome.text = "";
        while (conecting)
        {
            Nome.text += ".";
            if (Nome.text.EndsWith("...."))Nome.text = "";
          
                if (Random.Range(0, 15) == 1)
                {
                Connect();
                break;
                }
          
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }
    void Update()
    {
      
    }

    public void StartRound()
    {
        playing = true;
        // Started by name so that StopCoroutine("Play") in ResetGame and Stop can end it.
        StartCoroutine("Play");
    }

    IEnumerator Play()
    {
        while (playing)
        {
            // This is the float range, so each coin comes 0.25 to 1 second after the previous one.
            yield return new WaitForSeconds(Random.Range(0.25f, 1));
            SpawnCoin();
        }
    }

    /// <summary>
    /// Uses the same odds and values as BoxMash.SpawnCoin but skips the timer check, since Play
    /// sets the pace.
    /// </summary>
    public new void SpawnCoin()
    {
        int rng = Random.Range(0, 10);
        GameObject next;
        Vector2 addPosition = new Vector2(0, GetComponent<RectTransform>().rect.height / 2);
        if (rng < 5)
        {
            next = Instantiate(BronzeCoin, transform);
            next.transform.localPosition = Vector2.zero + addPosition;
            GainScore(1);
        }
        else if (rng < 9)
        {
            next = Instantiate(SilverCoin, transform);
            next.transform.localPosition = Vector2.zero + addPosition;
            GainScore(5);
        }
        else
        {
            next = Instantiate(GoldCoin, transform);
            next.transform.localPosition = Vector2.zero + addPosition;
            GainScore(10);
        }      
    }

    public new void ResetGame()
    {
        score = 0;
        Score.text = score.ToString();
        playing = false;
        StopCoroutine("Play");
    }
    
    public void Stop()
    {
        playing = false;
        StopCoroutine("Play");      
    }
}
