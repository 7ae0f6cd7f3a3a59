/*
 * Serializable string key-value pair, with both fields defaulting to empty.
 */
using UnityEngine;

[System.Serializable]
public class TutorialData
{
    public string key = string.Empty;
    public string value = string.Empty;
}
