/*
 * Drives one skin entry in the character screen. The unlock state is read from SkyController's
 * underscore-delimited id string. Clicking an unlocked entry selects it. Clicking a locked one
 * buys it with coins. A score mission can also unlock it through CheckForUnlock.
 */
using System;
using AlneZo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharacterManager : MonoBehaviour
{
    #region Singleton 
    public static CharacterManager Instance;
    /// <summary>
    /// Every entry assigns itself here, so when several entries exist, Instance ends up as
    /// whichever woke last.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
    #endregion
    [System.Serializable]
    public class CharacterController
    {              
        public Sprite ucak1;
        public Sprite ucak2;
     
    }
    public int id;
    public CharacterController Character;
    public GameObject lockSprite;
    public GameObject thick;

	public GameManager.MissionType missionType;
	public int unlockValue;
	public int unlockCoinValue;
	public bool unlocked;
    public Text CharacterInfo;

    /// <summary>
    /// Looks up this id wrapped in underscores, so id 3 matches "_1_3_" but not "_13_". This relies
    /// on the stored string starting with "_" and ending every id with "_", which is the form
    /// Unlock appends in.
    /// </summary>
    public void AddCharacterValue() {

        CharacterInfo.text = "" + unlockValue + "/" + unlockCoinValue +"";
        if (SkyController.instance.unlockedSkinIds.Contains("_"+ id.ToString() +"_")) {
            lockSprite.gameObject.SetActive(false);
            lockSprite.gameObject.GetComponent<Image>().color = new Color32(25, 25, 25, 150);
            unlocked = true;
            CharacterInfo.enabled = false;
            // The saved selection gets the tick and a full-white lock sprite, and is registered
            // with SkyController as the current skin.
            if (SkyController.instance.lastSelectedSkinID == id) {
                thick.gameObject.SetActive(true);
                lockSprite.gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                lockSprite.gameObject.SetActive(true);
                SkyController.instance.SetNewSkin(this);
                CharacterInfo.enabled = true;
            } else {
                lockSprite.gameObject.SetActive(true);
                  lockSprite.gameObject.GetComponent<Image>().color = new Color32(255, 255, 225, 225);
                  thick.gameObject.SetActive(false);
                
                CharacterInfo.enabled = true;
            }
        } else {
            // The id is missing from the saved string but the local flag is set, for example after
            // Unlock ran on a field already marked unlocked. The entry is drawn as unlocked but
            // not selected.
            if (unlocked) {

                lockSprite.gameObject.SetActive(true);
                lockSprite.gameObject.GetComponent<Image>().color = new Color32(255, 255, 225, 225);
                thick.gameObject.SetActive(false);
                
                CharacterInfo.enabled = false;
            } else {
                lockSprite.gameObject.SetActive(true);
                lockSprite.gameObject.GetComponent<Image>().color = new Color32(25, 25, 25, 150);
                thick.gameObject.SetActive(false);
                CharacterInfo.enabled = true;
            }
        }
       
    }
    /// <summary>
    /// Unlocked entries clear the previous selection's tick before claiming it. For locked entries,
    /// a coin balance equal to the price is enough: with 100 coins and unlockCoinValue 100, the
    /// coins are removed and Unlock runs.
    /// </summary>
    public void ButtonClicked() {
        PhoenixSound.Instance.ButtonClickSound();
        if (unlocked) {
            if (SkyController.instance.selectedSkin != null) {
               SkyController.instance.selectedSkin.thick.SetActive(false);
            }
            thick.gameObject.SetActive(true);
            CharacterInfo.enabled = false;
            SkyController.instance.SetNewSkin(this);
        } else {
            var Score = string.Empty;
			var percent = 0.0F;
			switch (missionType)
        	{
				case GameManager.MissionType.Score:
                    Score = MissionValueManager.instance.ScoreInOneGame + "/" + unlockValue;
                    percent = (MissionValueManager.instance.ScoreInOneGame * 1F)/ unlockValue;
				    break;
			}
            if (unlockCoinValue <= CoinManager.Instance.Coins) {
				CoinManager.Instance.RemoveCoins(unlockCoinValue);
                Unlock();
            } else {
				MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.CharacterNotEnoghCoin);
            }
        }
    }

	public void UnlockDone() {
	}

    /// <summary>
    /// Appends id plus "_" to the saved string, turning "_1_" into "_1_3_" for id 3. It also raises
    /// the home-screen notification count and shows the new count on the badge.
    /// </summary>
    public void Unlock() {
		SkyController.instance.unlockedSkinIds = SkyController.instance.unlockedSkinIds + id.ToString() + "_";
		unlocked = true;
		lockSprite.gameObject.SetActive(true);
		lockSprite.gameObject.GetComponent<Image>().color = new Color32(255, 255, 225, 225);
        HomeScript.Instance.Notification.SetActive(true);
        GameManager.instance.notiCount++;
        HomeScript.Instance.NotificationText.text = GameManager.instance.notiCount.ToString();
        CharacterInfo.enabled = false;
    }

	/// <summary>
	/// Only Score missions are handled. The entry unlocks once the current score reaches
	/// unlockValue, with ties counting.
	/// </summary>
	public void CheckForUnlock() {
		if (!unlocked) {
			switch (missionType)
        	{
				case GameManager.MissionType.Score:
					if (unlockValue <= ScoreManager.CurrentScore())
					{
						Unlock();
					}
				    break;
			}
		}
    }
}
