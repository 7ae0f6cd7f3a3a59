/// <summary>
/// A character of a cut-scene group; the scene fills it, the code only holds it.
/// </summary>
[System.Serializable]
public class CutSceneCharacter
{
}
