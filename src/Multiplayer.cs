/*
 * Runs a timed match against AI players. On enable it resets the player and every AI, shows an
 * animated "Connecting" label, and waits until all AIs report connected or a random connection
 * time passes. It then counts down startTimer seconds, enables the player's button for Duration
 * seconds, and ranks the player against the AIs when time runs out. Update moves through these
 * phases using the gameLoading, gameOn and gameStoped flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Multiplayer : Menus
{
    public BoxMash player;
    public List<BoxMashIA> Players;
    public Text CountDown;
    public Text PrizeMessage;
    public int startTimer;
    public int Duration;
    public float ConectionTime;

    private float timer;
    private float loadTimer;

    public bool gameOn = false;
    public bool gameStoped = false;
    public bool gameLoading = false;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        loadTimer = 0;
        // The integer overload excludes its maximum, so the connection time is a whole number of
        // seconds from 6 to 11.
        ConectionTime = Random.Range(6,12);
        PrizeMessage.gameObject.SetActive(false);

        player.ResetGame();
        gameLoading = true;
        gameOn = false;

        gameStoped = false;

        StartCoroutine(Loading());

        foreach (BoxMashIA bm in Players)
        { 
            bm.ResetGame();
            bm.conecting = true;
            bm.StartCoroutine(bm.Connecting());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameLoading)
        {
            loadTimer += Time.deltaTime;


            bool AllConected = true;

            foreach (BoxMashIA ia in Players)
            {
                if (!ia.conected)
                    AllConected = false;
            }

            // Either condition ends loading; timer is set here and set again inside ResetGame.
            if (loadTimer >= ConectionTime || AllConected)
            {
                timer = startTimer;
                gameLoading = false;
                foreach (BoxMashIA bm in Players)
                {
                    bm.Connect();
                }
                ResetGame();
            }
            // Returning here means the countdown starts on the next frame, not the frame loading
            // ends.
            return;
        }
        else
        {
            if (gameStoped)
                return;

            if (!gameOn)
            {
                timer -= Time.deltaTime;

                // The cast truncates, so 2.7 seconds left shows as "2".
                CountDown.text = ((int)timer).ToString();

                if (timer <= 0)
                {
                    StartGame();
                }
            }
            else
            {
                timer -= Time.deltaTime;

                CountDown.text = ((int)timer).ToString();

                if (timer <= 0)
                {
                    // EndGame sets gameStoped, which freezes Update until the object is
                    // re-enabled.
                    EndGame();
                }
            
            }
        }
    }

    public IEnumerator Loading()
    {
        CountDown.text = "Connecting";

        while (gameLoading)
        {
            // One dot is added every half second of real time; when a fourth would show the text
            // resets, so it cycles through one, two, three and no dots.
            CountDown.text += ".";

            if (CountDown.text.EndsWith("...."))
                CountDown.text = "Connecting";

            yield return new WaitForSecondsRealtime(0.5f);
        }
    }

    public void StartGame()
    {
        gameOn = true;

        timer = Duration;

        foreach(BoxMashIA bm in Players)
        {
            bm.StartRound();
        }

        player.GetComponent<Button>().interactable = true;
    }

    public void ResetGame()
    {
        foreach (BoxMashIA bm in Players)
        {
            bm.ResetGame();
        }

        player.ResetGame();
        player.GetComponent<Button>().interactable = false;
        gameOn = false;

        CountDown.text = startTimer.ToString();

        timer = startTimer;

        gameStoped = false;
    }

    public void EndGame()
    {

        int yourScore = player.score;
        // Rank starts at 1 and rises for each AI scoring strictly more, so ties favour the player;
        // a score of 10 against AIs with 12, 10 and 8 gives rank 2.
        int Rank = 1;

        foreach (BoxMashIA bm in Players)
        {
            bm.Stop();
            if (bm.score > yourScore) Rank++;
        }

        player.GetComponent<Button>().interactable = false;
        gameStoped = true;

        Prizes(Rank);
    }

    public void Prizes(int rank)
    {
        PrizeMessage.gameObject.SetActive(true);

        switch (rank)
        { 
            case 1:
                PrizeMessage.text = "Congratulations!!!! You Won!!!!";
                break;
            case 2:
                PrizeMessage.text = "You came in second. Good Effort!";
                break;
            case 3:
                PrizeMessage.text = "Hey, it could be worst, right?";
                break;
            case 4:
                // Last place reveals the code text for solution index 1.
                PrizeMessage.text = "O man, you finished last. Don't worry, I have a consolation prize in mind. I bet you like this. " + FindObjectOfType<SolutionController>().GetSolutionText(1);
                break;
        }
    }


}
