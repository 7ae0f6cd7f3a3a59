using UnityEngine;

/// <summary>
/// Holds a reference to its WiseObject and has no behaviour of its own.
/// </summary>
public class WiseRenderer : MonoBehaviour
{
    public WiseObject parentObject;
    
    // Start is called before the first frame update
    void Start()
    {
    }
}
