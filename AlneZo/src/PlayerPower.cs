/*
 * Colors this object's trail red to yellow at start, then each physics step fills PowerCircle
 * while IsPowerActive is set and drains it while IsPowerDeactive is set, at 0.8 per second.
 */
using UnityEngine;
using UnityEngine.UI;
using AlneZo;
public class PlayerPower : MonoBehaviour
{
    TrailRenderer playerline;
    public Image PowerCircle;
    internal static bool IsPowerActive = false, IsPowerDeactive;
    private void Start()
    {
        Playertrail();
    }
    public void Playertrail()
    {
        playerline = GetComponent<TrailRenderer>();
        playerline.startColor = Color.red;
        playerline.endColor = Color.yellow;
    }
    public void FixedUpdate()
    {
         if (IsPowerActive){
            // At 0.8 a second an empty circle fills in 1.25 s.
            PowerCircle.fillAmount += (0.8f * Time.deltaTime);
        }
         if (IsPowerDeactive){
            if(PowerCircle.fillAmount > 0){
                PowerCircle.fillAmount -= (0.8f * Time.deltaTime);
            }
        }
    }
}
