#pragma warning disable 0649
using UnityEngine;

/// <summary>
/// Sits on each level object and holds that level's mission text, which Levels shows.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public string instructions;
}
