/*
 * Moves the object to a random entry of SpawnPoints, once in Awake when Unique, otherwise each
 * time it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSpawn : MonoBehaviour
{
    public bool Unique = true;
    public List<Vector2> SpawnPoints;

    private void Awake()
    {
        if (Unique)
            Spawn();
    }

    private void Update()
    {
       
    }

    public void Spawn()
    {
        // The integer overload excludes the count, so every index is valid.
        transform.localPosition = SpawnPoints[Random.Range(0, SpawnPoints.Count)];
    }

    private void OnEnable()
    {
        if (Unique)
            return;

        Spawn();
    }
}
