/*
 * Scene singleton that records the level as complete and logs it once OnLevelComplete is called.
 */
using CommonEngine.Utils;
using UnityEngine;

public class GameplayManager : MonoBehaviourSingleton<GameplayManager>
{
    public bool LevelComplete { get; private set; }

    public void OnLevelComplete()
    {
        LevelComplete = true;
        Debug.Log("Level complete");
    }
}
