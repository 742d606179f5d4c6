using UnityEngine;

/// <summary>
/// Outlives scene loads; the level menu sets LoadedLevel, and an empty config (ID 0) means none
/// is chosen.
/// </summary>
public class GameManager
{
    public static readonly GameManager Instance = new GameManager();

    public LevelConfig LoadedLevel { get; set; } = ScriptableObject.CreateInstance<LevelConfig>();
}
