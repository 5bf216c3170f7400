using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A target that raises OpenLock when a matching key is dropped on it.
/// </summary>
public class Lock : MonoBehaviour
{
    public UnityEvent OpenLock;

    // Start is called before the first frame update
    void Start()
    {
        // Key drops look for this tag under the pointer.
        tag = "Lock";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Open()
    {
        OpenLock.Invoke();
    }
}
