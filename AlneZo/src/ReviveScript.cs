/*
 * Offers one revive per round: the first ShowReviveUI call spends the counter and opens the priced
 * revive panel, later calls end the game. Paying clears every rocket and restores the player, too
 * few coins opens the store, and closing the panel resets the counter and ends the game.
 */
using AlneZo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ReviveScript : MonoBehaviour
{
    public static ReviveScript Instance;
    public GameObject RevivePanel;
    public Text storetext;
    /// <summary>
    /// A value of 1 means the round's single revive is still available. A round's start, the home layout and ReviveClose set it back to 1.
    /// </summary>
    internal static int RevivePlayerCounter = 1;
    public bool Isshow = true;
    void Awake()
    {
        Instance = this;
    }

    public void ShowReviveUI()
    {
        if(RevivePlayerCounter == 1)
        {
            // Spent before the panel opens, so another death now goes straight to game over.
            RevivePlayerCounter --;
            Singleton<GameManager>.Instance.Revive ();
            RevivePanel.SetActive(true);
            PauseScript.Instance.PausePanel.SetActive(false);
            storetext.text = PhoenixStoreModel.ReviveCoin.ToString();
        }else{
            DirectGameOver();
        }

    }
    public void DirectGameOver()
    {
        GameManager.instance.gameOver ();
    }
    public void ReviveClose()
    {
        RevivePlayerCounter = 1;
        RevivePanel.SetActive(false);
        GameManager.instance.gameOver ();
    }
    public void CompleteRevive()
    {
        GameManager.instance.hideFeverCircle ();

		// destroy rockets
		while(GameManager.instance.rockets.Count != 0)
		{
			// Always index 0, removed from the list before it is destroyed, so the loop ends when
			// the list is empty.
			RocketController rocket = GameManager.instance.rockets [0];
			GameManager.instance.rockets.Remove(rocket) ;
			Destroy (rocket.gameObject);
		}

		// Runs after the rockets are gone and before the plane reappears.
		UImanager.instance.secondChance ();
		GameManager.instance.hideOrShowPlane (true);
    }
    public void CoinButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        // A balance equal to the price is enough.
        if (Singleton<CoinManager>.Instance.Coins >= PhoenixStoreModel.ReviveCoin)
        {
            Singleton<CoinManager>.Instance.RemoveCoins(PhoenixStoreModel.ReviveCoin);
            Instance.RevivePanel.SetActive(false);
            Instance.CompleteRevive();
        }else{
            StoreScript.Instance.ShowStoreUI();
        }
    }
}
