/*
 * Runs the maze menu, made of child phases found by name on Awake. ChangeFase hides the current
 * phase and shows a random other one from fases. ResteMaze hides them all and the end, then shows
 * fase1 again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Maze : Menus
{
   public GameObject fase1;
    public List<GameObject> fases;
    public GameObject end;

    void Awake()
    {
        foreach(Transform child in transform)
        {
            // "Fase1" is kept out of fases, so ChangeFase never returns to it, and "End" is not a
            // phase.
            if(child.name=="Fase1")
            {
                fase1 = child.gameObject;
            }
            else if (child.name.Contains("Fase"))
            {
                fases.Add(child.gameObject);
            }
            else if(child.name== "End")
            {
                end = child.gameObject;
            }
        }
    }

    public void ChangeFase(GameObject current)
    {
        int nextfase = Random.Range(0, fases.Count);
        // If current is in fases, at least two phases are needed or this never ends.
        while (fases[nextfase].Equals(current))
        {
          nextfase = Random.Range(0, fases.Count);
        }
        current.SetActive(false);
        fases[nextfase].SetActive(true);
    }

    public void ResteMaze()
    {
        foreach (GameObject fase in fases)
        {
            fase.SetActive(false);
        }
        end.SetActive(false);
        fase1.SetActive(true);
    }
}
