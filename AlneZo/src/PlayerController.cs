/*
 * Steers the player during play: a held drag sets heading and rotation before the base update, and
 * touching a Tomato-tagged object adds PhoenixStoreModel.coin coins, destroys it and plays the
 * coin sound.
 */
using UnityEngine;

public class PlayerController : ControllersBased
{
    public TrailRenderer longTrail;
    public override void MyUpdate() {
        if(GameManagerModel._gameState == GameManagerModel.GameState.Playing){
			if(Input.GetMouseButtonDown(0)){
				startTouchPoint = Input.mousePosition; 
			}

			if(Input.GetMouseButton(0)){
				Vector3 externalTouch = Input.mousePosition;
				// Measured from the press point, so holding still keeps the heading.
				Vector3 travelDirection = externalTouch - startTouchPoint ;
				travelDirection.z = 0;
				SetPlayerDirection(travelDirection);

				float angle = Mathf.Atan2(direction.y , direction.x ) * Mathf.Rad2Deg;

				// A drag straight up gives 90 − 90 = 0, no rotation.
				RotateTowards(angle-90);
			}
			base.MyUpdate();
		}
    }

    public void activateDeactivateLongTrail(bool state){
        longTrail.gameObject.SetActive(state);
    }

    void OnTriggerEnter2D(Collider2D collision) {

		if( collision.gameObject.tag == "Tomato"){
            Singleton<AlneZo.CoinManager>.Instance.AddCoins(PhoenixStoreModel.coin, false);
            Destroy(collision.gameObject);
            Singleton<AlneZo.PhoenixSound>.Instance.Coinsound();
		}
	}
}
