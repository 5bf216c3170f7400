/*
 * Counts clicks like any button, and once clicked more than brokenClicks times turns on its
 * Rigidbody2D simulation so it falls.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlayButton : Buttons
{
    public int brokenClicks = 3;
    public Rigidbody2D _rig;
    public UnityEvent PlayBroken;
    
    
    private void Awake()
    {
        _rig = gameObject.GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (transform.position.y < -1000)
        {
            // Below y -1000 the button is destroyed and PlayBroken fires.
            Destroy(gameObject);
            PlayBroken.Invoke();
        }
    }

    protected override void OnClick()
    {
        base.OnClick();

        // Strictly greater, so the default of 3 breaks on the fourth click.
        if (TimesClicked > brokenClicks) Break();
    }

    private void Break()
    {
        _rig.simulated = true;
    }
}
