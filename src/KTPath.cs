using UnityEngine;

/// <summary>
/// Empty marker component for path objects.
/// </summary>
public class KTPath : MonoBehaviour {


}
