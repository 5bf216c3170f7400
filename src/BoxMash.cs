/*
 * Runs a player's coin box. Update counts the time since the last drop, and SpawnCoin ignores
 * calls that come sooner than delay. Each accepted call drops a random coin prefab at the top of
 * the box and adds its value to the score label. The name label is filled from GameController's
 * PlayerName on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxMash : MonoBehaviour
{
    public GameObject GoldCoin;
    public GameObject SilverCoin;
    public GameObject BronzeCoin;
    public Text Nome;
    public Text Score;

    public int score = 0;
    public float delay = 0.5f;
    private float timer = 0;

    GameController gm;
    public void Awake()
    {
        gm = FindObjectOfType<GameController>();
        Nome.text= gm.PlayerName;
    }

    void Update()
    {
        timer += Time.deltaTime;
    }
    public void SpawnCoin()
    {
        // With delay 0.5, a second call 0.3 s after a drop returns here and scores nothing.
        if (timer < delay) return;
        // This is the integer range 0..9: rolls 0–4 give bronze (half of them), 5–8 give silver
        // and 9 gives gold.
        int rng = Random.Range(0, 10);
        GameObject next;
        // The coin is placed half the box's height above the box's pivot.
        Vector2 addPosition = new Vector2(0, GetComponent<RectTransform>().rect.height / 2);
        if (rng < 5)
        {
            next = Instantiate(BronzeCoin,transform);
            next.transform.localPosition = Vector2.zero+ addPosition;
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
        // The timer is reset only after a coin spawns, so ignored calls don't extend the wait.
        timer = 0;
    }
    public void GainScore(int points)
    {
        score += points;
        Score.text = score.ToString();
    }
    public void ResetGame()
    {
        score = 0;
        Score.text = score.ToString();
    }
}
