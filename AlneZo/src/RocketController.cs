/*
 * Moves a rocket toward its target while playing, speeding up and gaining life time while its
 * heading matches the player's within 0.1 per axis. Once on screen it ages and blinks in its last
 * 3 s; CheckForLifeTime turns an expired rocket into a 3 or 4 point bonus shown as text for 1.2 s.
 */
using UnityEngine;
using TMPro;
using AlneZo;

public class RocketController : ControllersBased
{
    Transform target;

    float lifeTime;
    float blinkTimer;
    bool blink;
    SpriteRenderer sprite;

    public bool InScreen;
    public TextMeshPro bonusText;
    public bool willDieSoon;

    public void SetTarget(Transform target , float lifeTime = 10){
        this.target = target;
        this.lifeTime = lifeTime;
        this.blinkTimer = 1f;
        this.blink = true;
        this.sprite = GetComponent<SpriteRenderer>();
        InScreen = false;
    }
    public void EnterTheScreen(){
        InScreen = true;
    }

    public override void MyUpdate()
	{
		if (!willDieSoon && GameManagerModel._gameState == GameManagerModel.GameState.Playing)
		{
			if (Mathf.Abs(GameManager.instance.player.direction.x - direction.x) <= 0.1f && Mathf.Abs(GameManager.instance.player.direction.y - direction.y) <= 0.1f)
			{
				incrementSpeed();
				// Offsets the on-screen countdown below, so an on-screen rocket following the
				// player's heading does not age; off screen it gains life.
				lifeTime += Time.deltaTime;
			}
			else
			{
				resetSpeed();
			}
		}
		else return;

		SetPlayerDirection (target.position - transform.position);
		base.MyUpdate ();

		if(InScreen == true) {

			lifeTime -= Time.deltaTime;
			blinkTimer -= Time.deltaTime;
			// Blink cycle: hidden 0.05 s, then shown 0.4, 0.2 or 0.1 s below 3, 2.5 and 2 s of
			// life; at 2.7 it shows for 0.4 s.
			if (blinkTimer <= 0 && lifeTime <= 3) {
				blink = !blink;
				if (blink) {
					blinkTimer = 0.05f;
					sprite.enabled = false;
				} else {
					sprite.enabled = true;
					if(lifeTime < 2){
						blinkTimer = 0.1f;
					}else if(lifeTime < 2.5f){
						blinkTimer = 0.2f;
					}else if( lifeTime < 3){
						blinkTimer = 0.4f;
					}
				}
			}
		}
	}

    public bool CheckForLifeTime(){

        if(lifeTime <= 0){
            GameManager.instance.DestroyMissile(this);
			// The int upper bound is excluded, so the score is 3 or 4.
			int score = Random.Range(3, 5);
			GameManager.instance.incrementScore(score);
			showBonusTextAndDestroy(score);
			return true;
        }

        return false;

    }


	public void showBonusTextAndDestroy(int score){
		// Stops MyUpdate from moving it while the text shows.
		willDieSoon = true;
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		bonusText.gameObject.transform.rotation = Quaternion.Euler(0,0,0);
		bonusText.gameObject.SetActive(true);
		bonusText.text = "+" + score;
		Destroy(gameObject,1.2f);
		Singleton<AlneZo.PhoenixSound>.Instance.Rocketsound();

	}
}
