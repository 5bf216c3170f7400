/*
 * Implements a Key that handles its own drop: releasing the left button or pressing the right one
 * while dragging ends the drag. When dragged out of the inventory inside HouseOfToad, it opens the
 * lock under the pointer or flees to a spot in the maze. Elsewhere it acts like Key, but using it
 * only fires KeyUsed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class Fly : Key
{
    public HouseOfToad House;
    public GameObject MazeToFlee;
    public Vector2 positionToFlee;
    public Vector2 positionToSettle;

    // Update is called once per frame
    void Update()
    {
        
        if (draging) transform.position = Input.mousePosition + offset;
        if (Input.GetMouseButtonUp(0) && draging) MouseUpEvent();
        if (Input.GetMouseButtonDown(1) && draging) MouseUpEvent();


    }

    public new void MouseUpEvent()
    {             
        // The check is false only when the fly was held in the inventory, is released away from
        // it, and has just been removed from it.
        if (!inventory.isMouseOverInventory(gameObject))
        {           
            draging = false;
            if (FindObjectOfType<GameController>().currentMenu.Equals(House))
            {               
                if (Lock != null && Lock.gameObject.Equals(GameController.ObjectOver("Lock")))
                {
                    Lock.Open();
                    Used();
                }
                else Flee();
            }
         
        }       
        else if (Vector2.Distance(dragPoint, Input.mousePosition) <= treshold)
        {
          
            Clicked();
        }
        else
        {
       
            if (Lock != null && Lock.gameObject.Equals(GameController.ObjectOver("Lock")))
            {
                Lock.Open();
                Used();
            }
            else
            {
                // Puts it back where the drag started.
                transform.position = dragPoint + (Vector2)offset;              
            }
            draging = false;          
        }
    }

    public new void Used()
    {        
        // Unlike Key.Used, the fly is neither destroyed nor removed from the inventory.
        KeyUsed.Invoke();    
    }

    public void Settle()
    {
        transform.SetParent(House.transform);
        transform.localPosition = positionToSettle;
    }

    public void Flee()
    {
        FindObjectOfType<MessageSystem>().ShowMessageDefault("So long sucker. I'm never coming back");
        transform.SetParent(MazeToFlee.transform);       
        transform.localPosition = positionToFlee;
        transform.localScale = Vector2.one;
    }

}
