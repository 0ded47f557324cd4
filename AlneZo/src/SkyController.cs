/*
 * Scrolls a three-layer background and sets the player's look. Each physics step moves three
 * materials' texture offsets along the player's direction at a separate speed per layer. The
 * camera color, layer colors and player sprite switch between normal and power modes. On start it
 * loads character data and has each skin record its value and check its unlock state.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkyController : MonoBehaviour
{
    public List<Color> normalColors;
    public List<Color> powerColors;
    public PlayerController player;
    public Material bg0;
    public Material bg1;
    public Material bg2;
    public List<CharacterManager> skins;
    public CharacterManager selectedSkin;

    public Sprite nowmalSprite;
    public Sprite powerSprite;
    public static SkyController instance;

    private float bg0Speed = 0.05f;
    private float bg1Speed = 0.15f;
    private float bg2Speed = 0.3f;

    /// <summary>
    /// Both properties read or write PlayerPrefs on every access and cache nothing.
    /// </summary>
    public string unlockedSkinIds { get { return PlayerPrefs.GetString(Constants.CHARACTER_KEY_CHARACTERS_LIST_STRING, Constants.CHARACTER_DEFAULT_CHARACTERS_LIST_STRING); } set { PlayerPrefs.SetString(Constants.CHARACTER_KEY_CHARACTERS_LIST_STRING, value); } }
    public int lastSelectedSkinID { get { return PlayerPrefs.GetInt(Constants.CHARACTER_KEY_LAST_SELECTED_CHARACTER, 0); } set { PlayerPrefs.SetInt(Constants.CHARACTER_KEY_LAST_SELECTED_CHARACTER, value); } }

    // Use this for initialization
    void Start()
    {
        instance = this;

        PhoenixCharacterModel.SetData();

        for (int i = 0; i < skins.Count; i++)
        {
            skins[i].AddCharacterValue();
            skins[i].CheckForUnlock();
        }

        SetColorsToNormal();
    }

    public void checkIfMissionsAreCompleted()
    {
        for (int i = 0; i < skins.Count; i++)
        {
            skins[i].CheckForUnlock();
        }
    }

    private void FixedUpdate()
    {
        var bg0X = player.direction.x;
        var bg0Y = player.direction.y;

        // Scrolling stops in GameOver, Paused and Revive. Any other state not matched below keeps
        // the last speeds and the player's direction.
        if (GameManagerModel._gameState != GameManagerModel.GameState.GameOver && GameManagerModel._gameState != GameManagerModel.GameState.Paused && GameManagerModel._gameState != GameManagerModel.GameState.Revive)
        {
            if (GameManagerModel._gameState == GameManagerModel.GameState.Playing)
            {
                bg0Speed = 0.05f;
                bg1Speed = 0.15f;
                bg2Speed = 0.3f;
            }
            else if (GameManagerModel._gameState == GameManagerModel.GameState.MainMenu)
            {
                // The main menu runs at one tenth of the playing speeds and ignores the player,
                // scrolling straight along (0, 1).
                bg0Speed = 0.005f;
                bg1Speed = 0.015000001f;
                bg2Speed = 0.030000001f;

                bg0X = 0;
                bg0Y = 1;
            }

            // For example, in Playing with direction (1, 0) and a 0.02 s step, the layers move
            // 0.001, 0.003 and 0.006 in x, so bg2 moves six times as fast as bg0.
            bg0.mainTextureOffset += new Vector2(bg0X * Time.deltaTime, bg0Y * Time.deltaTime) * bg0Speed;
            bg1.mainTextureOffset += new Vector2(bg0X * Time.deltaTime, bg0Y * Time.deltaTime) * bg1Speed;
            bg2.mainTextureOffset += new Vector2(bg0X * Time.deltaTime, bg0Y * Time.deltaTime) * bg2Speed;

        }
    }

    public void SetColorsToNormal()
    {
        // Index 0 tints the camera and indexes 1 to 3 tint the layers, so each color list needs at
        // least four entries.
        Camera.main.backgroundColor = normalColors[0];
        bg0.color = normalColors[1];
        bg1.color = normalColors[2];
        bg2.color = normalColors[3];


        // With no skin selected the default sprite is used; otherwise the skin's ucak1 sprite is
        // used.
        if (selectedSkin == null)
        {
            player.GetComponent<SpriteRenderer>().sprite = nowmalSprite;

        }
        else
        {
            player.GetComponent<SpriteRenderer>().sprite = selectedSkin.Character.ucak1;

        }


    }

    public void SetColorsToPower()
    {
        Camera.main.backgroundColor = powerColors[0];
        bg0.color = powerColors[1];
        bg1.color = powerColors[2];
        bg2.color = powerColors[3];


        if (selectedSkin == null)
        {
            player.GetComponent<SpriteRenderer>().sprite = powerSprite;
        }
        else
        {
            player.GetComponent<SpriteRenderer>().sprite = selectedSkin.Character.ucak2;
        }
    }

    public void SetNewSkin(CharacterManager newSkin)
    {
        selectedSkin = newSkin;
        // The id is written to PlayerPrefs through lastSelectedSkinID.
        lastSelectedSkinID = newSkin.id;

        // This always applies ucak1, even while the power colors are active.
        player.GetComponent<SpriteRenderer>().sprite = selectedSkin.Character.ucak1;
    }
}
