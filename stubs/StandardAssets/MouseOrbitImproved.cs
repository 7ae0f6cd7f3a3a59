// Replacement for the standard MouseOrbitImproved script: an empty behaviour (the code only finds it).
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour
{
}
