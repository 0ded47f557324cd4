using AlneZo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's own popup panel: shows PhoenixPopupModel's current title and message; OK carries out
/// what the condition asks (MobileNativeRequest), Cancel only closes.
/// </summary>
public class PhoenixPopup : MonoBehaviour
{
    public static PhoenixPopup Instance;

    public GameObject GameCustomPopupPanel;

    public Text TitleText, MessageText;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowPopup()
    {
        TitleText.text = PhoenixPopupModel.Title;
        MessageText.text = PhoenixPopupModel.Message;
        GameCustomPopupPanel.SetActive(true);
    }

    public void OkButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        GameCustomPopupPanel.SetActive(false);
        MobileNativeRequest.Confirm(PhoenixPopupModel.CurrentCondition);
    }

    public void CancelButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        GameCustomPopupPanel.SetActive(false);
    }
}
