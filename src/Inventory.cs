/*
 * Holds picked-up objects as children of a panel that the right mouse button toggles, laid out in
 * a row. Key and Fly call AddItem when clicked and isMouseOverInventory on release. An item
 * dragged off the panel is removed and reparented to the current menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Inventory : MonoBehaviour
{
    public List<GameObject> Itens;
    public GameObject Panel;
    public GameController gm;
    bool open;

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameController>();  
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {           
            if (!open) Open(); else Close();
        }
    }

    public void Open()
    {
        Panel.SetActive(true);
        GameController.ObjectOver("Lock");
        open = true;
    }

    public void Close()
    {
        Panel.SetActive(false);
        open = false;
    }

    public void ArrangeItens()
    {
        Vector2 firstPosition = Vector2.zero;
        int position = 0;
        foreach (GameObject obj in Itens)
        {
            Rect rect = obj.GetComponent<RectTransform>().rect;
            // Each item's x is the running total of earlier widths, plus half the first item's
            // width. Widths 100 and 60 put the items at 50 and 150.
            if (position == 0) firstPosition.x += rect.width / 2;
           
            
            
            obj.transform.localPosition = firstPosition;
            firstPosition.x += rect.width;
            position++;
        }
    }

    public void AddItem(GameObject item)
    {
        // Adding an item already held does nothing.
        if (Itens.Contains(item)) return;
        Itens.Add(item);       
        item.transform.SetParent(Panel.transform);
        ArrangeItens();      
    }

    public void RemoveItem(GameObject item)
    {   
        Itens.Remove(item);
        item.transform.SetParent(gm.currentMenu.transform);
    }

    public bool isMouseOverInventory(GameObject go)
    {

        // Returns true for objects not held, and for held ones over an "Inventory"-tagged UI
        // object. Only a held item released elsewhere is removed and gets false.
        if (!Itens.Contains(go))
        {
            ArrangeItens();
            return true;
        }
        if (GameController.ObjectOver("Inventory"))
        {
            ArrangeItens();
            return true;
        }
        RemoveItem(go);
        return false;

    }

    public bool HasItem (GameObject item)
    {
        return Itens.Contains(item);
    }
}
