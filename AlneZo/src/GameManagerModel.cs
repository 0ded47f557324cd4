/*
 * Keeps the current game state in static fields and notifies subscribers of each change; SetData
 * resets the state to Prepare and reapplies the stored multi-touch flag to Unity input.
 */
using System;
using UnityEngine;
using Random = System.Random;

public class GameManagerModel : MonoBehaviour
{
    public static GameState _gameState;
    /// <summary>
    /// The empty delegate lets the event be raised with no subscribers.
    /// </summary>
    public static event Action<GameState> GameStateChanged = delegate { };
    

    #region Input
    internal static bool isMultiTouchSupport = false;
    #endregion
    public enum GameState
    {
        Prepare,
        Playing,
        Paused,
        Revive,
        GameOver,
        None,
        MainMenu
    }
    public enum SceneNames
    {
        LoadingScene,
        HomeScene,
        PlayScene
    }
    

    public static void AlneZotateChanged( GameState newState)
    {
            _gameState = newState;
            // Raised after the field is set, so handlers read the new state; it fires even when
            // the state is unchanged.
            GameStateChanged(newState);
    }




    public static void SetData()
    {
        AlneZotateChanged(GameState.Prepare);
        

        // Reapplies the stored flag, which starts as false.
        SetMultiTouch(isMultiTouchSupport);
    }


    public static void SetMultiTouch(bool support)
    {
        isMultiTouchSupport = support;
        Input.multiTouchEnabled = isMultiTouchSupport;
    }


}
