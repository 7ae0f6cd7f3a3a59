// Replacement for the standard SmoothFollow script: an empty behaviour (the code only enables it).
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
}
