/*
 * Shows and hides the HUD panel. Its static Instance lets other scripts check whether HudPanel is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudScript : MonoBehaviour
{
    public static HudScript Instance;
    public GameObject HudPanel;

    void Awake()
    {
        Instance = this;
    }

    public void HudActivated()
    {
        HudPanel.SetActive(true);
    }

    public void HudDeactivated()
    {
        HudPanel.SetActive(false);
    }
}
