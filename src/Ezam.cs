/*
 * Runs a door room where the main exit is locked until a "do not disturb" sign moves. WaitTime
 * seconds after enabling, a second door appears and jumps to a random spawn point and sprite every
 * SecondBetweenJumps seconds. Jump with change set to true may move the sign onto that door, which
 * unlocks the main door until the next timed jump brings the sign back. Pressing the main door
 * while locked, or calling Jump(true) while unlocked, triggers MissClick. MissClick shows a cat,
 * then after GetOutTime sends the player to the main menu and resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ezam : Menus
{
    public bool mainDoorOpen=false;
    public int SecondBetweenJumps=1;
    public int GetOutTime=2;
    public int WaitTime = 3;
    public GameObject mainDoor;
    public GameObject teleportingDoor;
    public GameObject doNotDisturb;
    public GameObject GetOutCat;
    public GameObject WinScreen;
    public List<Vector2> SpawnPoints;
    public List<Sprite> sprites;
     
    Image _img;

    void Awake()
    {
        _img = teleportingDoor.GetComponent<Image>();
        mainDoor.GetComponent<Button>().onClick.AddListener(TestDoor);
    }
  
    // Update is called once per frame
    void Update()
    {
      
    }

    private void OnEnable()
    {
        Invoke("StartTeleporting", WaitTime);
    }

    public void StartTeleporting()
    {      
        teleportingDoor.SetActive(true);
        Jump(false);      
    }

    public void HideTeleporting()
    {
        teleportingDoor.SetActive(false);
        StopCoroutine("MakeJump");
        // Cancels every pending Invoke on this component, including a pending StartTeleporting.
        CancelInvoke();
    }

    public void TestDoor()
    {
      
        if (!mainDoorOpen)
        {
            MissClick();
        }
        else
        {
            Win();
        }
    }

    public void Jump(bool change=true)
    {
        // Clears any pending jump so each jump starts a full interval.
        StopCoroutine("MakeJump");

        if(mainDoorOpen & change)
        {
            MissClick();          
        }
        
   
        _img.sprite = sprites[Random.Range(0, sprites.Count)];
        Vector2 pos= SpawnPoints[Random.Range(0,SpawnPoints.Count)];
        // SpawnPoints needs at least two distinct positions, or this redraw never ends.
        while ((Vector2)teleportingDoor.transform.localPosition == pos)
        {
            pos = SpawnPoints[Random.Range(0, SpawnPoints.Count)];
        }
        teleportingDoor.transform.localPosition =pos;
      
        if (change&&OpenChance() >= 1)
        {
         
            ChangeLockDoor();
        }
        else if(!change&&mainDoorOpen)
        {
           
            ResetDoNotDisturb();
        }

        // Reschedules only while the room is active, so disabling it ends the chain.
        if(isActiveAndEnabled)StartCoroutine("MakeJump");
    }

    IEnumerator MakeJump()
    {     
        yield return new WaitForSeconds(SecondBetweenJumps);
        Jump(false);      
    }

    void ChangeLockDoor()
    {
      
        doNotDisturb.transform.SetParent(teleportingDoor.transform);
        doNotDisturb.transform.localPosition = Vector3.zero;       
        mainDoorOpen = true;
    }

    int OpenChance()
    {
        // This is integer math: a roll of 1..24 times TimesClicked, divided by 100. With 5 clicks,
        // a roll of 20 gives 100/100 = 1 and unlocks the door, while a roll of 19 gives 0.
        int chance = Random.Range(1, 25)*teleportingDoor.GetComponent<Buttons>().TimesClicked/100;
        return chance;
    }
    
    public void ResetDoNotDisturb()
    {
        doNotDisturb.transform.SetParent(mainDoor.transform);
        doNotDisturb.transform.localPosition = Vector3.zero;      
        mainDoorOpen = false;
    }
    public void ResetDoors()
    {
        doNotDisturb.transform.SetParent(mainDoor.transform);
        doNotDisturb.transform.localPosition = Vector3.zero;
        mainDoor.SetActive(true);
        HideTeleporting();
        GetOutCat.SetActive(false);
        mainDoorOpen = false;
        teleportingDoor.GetComponent<Buttons>().TimesClicked = 0;
        
    }

    public void MissClick()
    {
        mainDoor.SetActive(false);
        HideTeleporting();
        GetOutCat.SetActive(true);
        // Scheduled after HideTeleporting's CancelInvoke, so it isn't cancelled.
        Invoke("GetOut", GetOutTime);
    }

    public void GetOut()
    {
        GameController gc = FindObjectOfType<GameController>();
        gc.GoToMainMenu();
        ResetDoors();
    }
    
    public void Win()
    {
        teleportingDoor.SetActive(false);
        mainDoor.SetActive(false);
        WinScreen.SetActive(true);

    }

    public void ResetWin()
    {
        ResetDoors();
        WinScreen.SetActive(false);
    }
}
