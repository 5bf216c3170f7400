/*
 * Makes a UI item draggable. A left press records the start point and offset, and Update follows
 * the mouse until release. On release, a held item dropped off the inventory stays where dropped.
 * A move within treshold pixels picks it up. A drop on its own Lock opens it and consumes the key,
 * and any other drop snaps it back. A right press while dragging calls LetGo.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class Key : MonoBehaviour, IPointerDownHandler
{
    public float treshold = 10;
    protected bool draging = false;
    protected Vector2 dragPoint;
    protected GameObject canvas;
    protected Vector3 offset;
    public Lock Lock;
    public UnityEvent KeyUsed;
    protected Inventory inventory;

  
    void Start()
    {
        canvas = FindObjectOfType<MessageSystem>().gameObject;
        inventory = FindObjectOfType<Inventory>();
        tag = "Key";
    }

    // Update is called once per frame
    void Update()
    {
        if (draging) transform.position = Input.mousePosition + offset;
        if (Input.GetMouseButtonUp(0)&&draging) MouseUpEvent();
    }

    public void OnPointerDown(PointerEventData eventData)
    {        
        if (eventData.button == PointerEventData.InputButton.Right && draging) LetGo();
        if (eventData.button != PointerEventData.InputButton.Left) return;         
        dragPoint = Input.mousePosition;
        // The offset keeps the grab point under the cursor, and dragPoint plus offset is the start
        // position.
        offset = transform.position - Input.mousePosition;
        draging = true;
    }

    public void MouseUpEvent()
    {       
        draging = false;
        // By this point isMouseOverInventory has already removed the item from the inventory.
        if (!inventory.isMouseOverInventory(gameObject)) return;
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
                transform.position = dragPoint + (Vector2)offset;
            }
        }
    }

    public void Used()
    {
        // Destroy is deferred to the end of the frame, so RemoveItem and KeyUsed still run.
        Destroy(gameObject);
        inventory.RemoveItem(gameObject);
        KeyUsed.Invoke();
    }

    public void Clicked()
    {        
        // Stops RandomSpawn from acting on it once it is picked up.
        if (GetComponent<RandomSpawn>() != null) GetComponent<RandomSpawn>().enabled = false;
        inventory.AddItem(gameObject);
        draging = false;
    }

    public void LetGo()
    {
        draging = false;
        if (inventory.HasItem(gameObject))inventory.ArrangeItens();
        else transform.position = dragPoint + (Vector2)offset;
    }
    
}
