/*
 * Runs the play loop of the game. In the Playing state, each frame advances the player and every
 * rocket, keeps the camera on the player, resolves collisions and spawns rockets on a shrinking
 * timer, with burst spawns at random survival times. startGame and continueGame set up play, while
 * gameOver and resetGame destroy the rockets; these methods also start or cancel the
 * self-rescheduling CreateCoin. Near misses fill a fever meter, and a full meter starts a seven
 * second coroutine in which touching the player's trail destroys rockets for multiplied score. The
 * rockets list is shared by all of these, so it must stay in step with the live rocket objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using AlneZo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Besides the Singleton base, Awake also stores the component in the static instance field, which
/// CreateCoin reads.
/// </summary>
public class GameManager : Singleton<GameManager> {
    /// <summary>
    /// NORMAL spawns one rocket at speed ratio 0. HIGH_DENSITY spawns HIGH_DENSITY_ROCKET_COUNT
    /// rockets at ratio 0. FAST_ROCKETS spawns FAST_ROCKET_COUNT rockets with a ratio between 0.5
    /// and 1.
    /// </summary>
    private enum Difficulty {
        NORMAL,
        HIGH_DENSITY,
        FAST_ROCKETS
    }
    public enum MissionType {
        Score,
    }
        
    /// <summary>
    /// These per-run counters are reset by startGame but kept by continueGame.
    /// </summary>
    [HideInInspector]public int triggered_fever_count_in_game = 0;
    [HideInInspector]public int collided_missile_count_in_game = 0;
    [HideInInspector]public float survive_time = 0f;
    [HideInInspector]public int score = 0;
    
    public static GameManager instance;
    public PlayerController player;
    [HideInInspector]
    public List<RocketController> rockets;
    public GameObject rocketPrefab;
    public GameObject RocketBasement;
    public GameObject ExplosionBasement;
    public GameObject CoinObject;
    public GameObject CoinBasement;

    /// <summary>
    /// Accumulates frame time, and a regular rocket spawns once it exceeds timeBetweenRockets.
    /// </summary>
    private float timeForNextRocket = 0;
    private float timeBetweenRockets = 1.1f;

    private int HIGH_DENSITY_ROCKET_COUNT = 3;
    private int FAST_ROCKET_COUNT = 1;

    /// <summary>
    /// Ascending whole-second survival times at which a burst spawns. Update consumes the head and
    /// refills ten more when the list runs out.
    /// </summary>
    private List<int> difficultyTimePoints;
    private bool isInFeverMode = false;
    /// <summary>
    /// Near-miss charge from 0 to MAX_FEVER_TIME. It grows at half the frame time while a rocket is
    /// inside feverRadius and drains at the same rate otherwise.
    /// </summary>
    private float feverTimePassed = 0f;

    /// <summary>
    /// Incremented before each fever kill is scored, so after a reset to 0 the first kill uses a
    /// multiplier of 1.
    /// </summary>
    private int feverMultiplier = 2;
    private float MAX_FEVER_TIME = 1.2f;

    private float feverRadius = 0f;
    public Image feverCircleBg;
    public Image feverCircleFg;

    public int notiCount = 0;
    
    private void Awake()
    {
	    instance = this;
    }

    private void Start()
    {
	    // Leaves the game in MainMenu, where Update only idles the player. Both lists must exist
	    // here, because startGame calls Clear on difficultyTimePoints.
	    GameState(GameManagerModel.GameState.MainMenu);
	    feverRadius = 1.3f;
	    difficultyTimePoints = new List<int>();
	    rockets = new List<RocketController>();
	    hideFeverCircle();
    }

    /// <summary>
    /// Places each rocket at a random offset from the player. Each axis is 6 to 12 units away, or 3
    /// to 6 while three or fewer rockets exist or fever is on, and each axis gets an independent
    /// random sign. Example: a draw of 4.2 and a coin flip of 0 put the rocket 4.2 units left of
    /// the player.
    /// </summary>
    private void generateRocket(Difficulty difficulty) {
	    float min = 6f;
	    float max = 12f;
	    if (rockets.Count <= 3 || isInFeverMode){
		    min = 3f;
		    max = 6f;
	    }
	    
	    float posFromX = UnityEngine.Random.Range(min, max);
	    float posFromY = UnityEngine.Random.Range(min, max);

	    if (UnityEngine.Random.Range(0, 2) == 0) {
		    posFromX *= -1;
	    }
	    if (UnityEngine.Random.Range(0, 2) == 0) {
		    posFromY *= -1;
	    }

	    switch (difficulty) {
		    case Difficulty.NORMAL: {
			    GameObject newRocket = Instantiate(rocketPrefab, RocketBasement.transform);
			    newRocket.transform.position = new Vector3(player.transform.position.x + posFromX, player.transform.position.y + posFromY, 0f);
			    RocketController rocketController = newRocket.GetComponent<RocketController>();
			    rocketController.SetTarget(player.transform, 10f);
			    rocketController.setSpeedByRatioToOne(0);
			    rocketController.setAngularRotationSpeed(UnityEngine.Random.Range(2, 4));
			    rockets.Add(rocketController);
			    break;
		    }
		    case Difficulty.HIGH_DENSITY: {
			    for(int i=0 ; i < HIGH_DENSITY_ROCKET_COUNT ; i++){
				    // Each burst rocket draws its own offset, so the offset drawn above is used
				    // only by the NORMAL case.
				    posFromX = UnityEngine.Random.Range(min, max);
				    posFromY = UnityEngine.Random.Range(min, max);

				    if (UnityEngine.Random.Range(0, 2) == 0) {
					    posFromX *= -1;
				    }
				    if (UnityEngine.Random.Range(0, 2) == 0) {
					    posFromY *= -1;
				    }
				    GameObject newRocket = Instantiate(rocketPrefab, RocketBasement.transform);
				    newRocket.transform.position = new Vector3(player.transform.position.x + posFromX, player.transform.position.y + posFromY, 0f);
				    RocketController rocketController = newRocket.GetComponent<RocketController>();
				    rocketController.SetTarget(player.transform, 10f);
				    rocketController.setSpeedByRatioToOne(0);
				    rocketController.setAngularRotationSpeed(UnityEngine.Random.Range(2, 4));
				    rockets.Add(rocketController);
			    }
			    break;
		    }
		    case Difficulty.FAST_ROCKETS: {
			    for(int i=0 ; i < FAST_ROCKET_COUNT ; i++){
				    posFromX = UnityEngine.Random.Range(min, max);
				    posFromY = UnityEngine.Random.Range(min, max);

				    if (UnityEngine.Random.Range(0, 2) == 0) {
					    posFromX *= -1;
				    }
				    if (UnityEngine.Random.Range(0, 2) == 0) {
					    posFromY *= -1;
				    }
				    GameObject newRocket = Instantiate(rocketPrefab, RocketBasement.transform);
				    newRocket.transform.position = new Vector3(player.transform.position.x + posFromX, player.transform.position.y + posFromY, 0f);
				    RocketController rocketController = newRocket.GetComponent<RocketController>();
				    rocketController.SetTarget(player.transform, 10f);
				    rocketController.setSpeedByRatioToOne(UnityEngine.Random.Range(0.5f, 1.0f));
				    rocketController.setAngularRotationSpeed(UnityEngine.Random.Range(2, 4));
				    rockets.Add(rocketController);
			    }
			    break;
		    }
	    }
		
    }
	
    /// <summary>
    /// Starts a fresh run: clears the counters, rebuilds the burst times from zero and points the
    /// player back to its start direction.
    /// </summary>
    public void startGame() {
	    PhoenixRatingModel.isThisTimeSkipRating = false;
	    ReviveScript.RevivePlayerCounter = 1;
	    PlayingScirpt.Instance.CoinText.text = CoinManager.Instance.Coins.ToString();
	    hideOrShowPlane(true);
	    resetPlayerDirection();
	    player.gameObject.SetActive(true);
	    player.activateDeactivateLongTrail(false);
	    SkyController.instance.SetColorsToNormal();
	    difficultyTimePoints.Clear();
	    calculateDifficultyTimePoints(0);

	    triggered_fever_count_in_game = 0;
	    collided_missile_count_in_game = 0;
	    survive_time = 0f;
	    score = 0;
	    
	    // Stopping the coroutines also stops a running fever timeout before its cleanup runs,
	    // which is why the fever flags are reset by hand next.
	    StopAllCoroutines();
	    isInFeverMode = false;
	    feverTimePassed = 0f;
	    feverMultiplier = 0;
		
	    // Setting the timer to the full interval makes the first playing Update with a positive
	    // frame time spawn a rocket at once.
	    timeForNextRocket = timeBetweenRockets;
	    Playing();
	    UImanager.instance.ShowTutorial();
	    CancelInvoke(nameof(CreateCoin));
	    Invoke(nameof(CreateCoin),.5f);
    }

    /// <summary>
    /// Resumes the current run. The counters, survive_time and the remaining burst times are kept,
    /// fever is cleared, and the first coin waits 20 s instead of 0.5 s.
    /// </summary>
    public void continueGame() {
	    PlayingScirpt.Instance.CoinText.text = CoinManager.Instance.Coins.ToString();
	    hideOrShowPlane(true);
	    player.gameObject.SetActive(true);
	    player.activateDeactivateLongTrail(false);
	    SkyController.instance.SetColorsToNormal();

	    StopAllCoroutines();
	    isInFeverMode = false;
	    feverTimePassed = 0f;
	    feverMultiplier = 0;
		
	    timeForNextRocket = timeBetweenRockets;
	    Playing();
	    CancelInvoke(nameof(CreateCoin));
	    Invoke(nameof(CreateCoin),20);
    }
	
    public void CreateCoin()
    {
	    // The coin takes its x from a point 2 units from the player at a random angle, and it
	    // appears 10 units above the player.
	    var npos = RandomCircle(instance.player.transform.position, 2.0f);
	    var newRocket = Instantiate(instance.CoinObject,instance.CoinBasement.transform);
	    newRocket.transform.position = new Vector3(npos.x,instance.player.transform.position.y + 10,0f);
	    // Reschedules itself, so coins keep dropping every 50 s until gameOver or resetGame cancels it.
	    Invoke(nameof(CreateCoin),50);
    }

    /// <summary>
    /// The angle is measured clockwise from +y, because sine feeds x and cosine feeds y. At 90
    /// degrees the result is center plus (radius, 0), and at 0 degrees it is center plus (0,
    /// radius).
    /// </summary>
    Vector3 RandomCircle ( Vector3 center ,   float  radius )
    {
	    var ang = UnityEngine.Random.value * 360;
	    Vector3 pos;
	    pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
	    pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
	    pos.z = 0f;
	    return pos;
    }
	
    public void resetPlayerDirection() {
	    player.resetPlayerDirection();
	    player.transform.localEulerAngles = new Vector3(0, 0, 0);
	    player.MyUpdate();
    }

    public void hideOrShowPlane(bool state) {
	    player.GetComponent<SpriteRenderer>().enabled = state;
    }

    /// <summary>
    /// Switches to GameOver before destroying the rockets, so the next Update only idles the
    /// player. It also clears every coin under CoinBasement.
    /// </summary>
    public void gameOver() {
	    CancelInvoke(nameof(CreateCoin));
	    hideFeverCircle();
	    UImanager.instance.PlayExpolosionAnimationFever(player.transform.position);
	    player.activateDeactivateLongTrail(false);
	    PhoenixSound.Instance.Gameoversound();
	    GameOver();
	    // Taking index 0 on each pass empties the list without ever indexing past its shrinking
	    // count.
	    while(rockets.Count != 0){
		    RocketController rocket = rockets[0];
		    rockets.Remove(rocket);
		    Destroy(rocket.gameObject);
	    }
	    
	    foreach (Transform child in CoinBasement.transform) {
		    Destroy(child.gameObject);
	    }
	    
	    UImanager.instance.gameOver();
    }

    /// <summary>
    /// Works like gameOver but plays no explosion or sound, makes no state change and leaves the
    /// coins in place.
    /// </summary>
    public void resetGame()
    {
	    CancelInvoke(nameof(CreateCoin));
	    hideFeverCircle();
	    player.activateDeactivateLongTrail(false);
	    while(rockets.Count != 0){
		    RocketController rocket = rockets[0];
		    rockets.Remove(rocket);
		    Destroy(rocket.gameObject);
	    }
	    UImanager.instance.gameOver();
    }

    private void Update()
    {
	    // Every non-playing state listed here only idles the player and follows it with the
	    // camera. Any other state runs the full simulation below.
	    if (GameManagerModel._gameState == GameManagerModel.GameState.MainMenu || GameManagerModel._gameState == GameManagerModel.GameState.GameOver ||
	     GameManagerModel._gameState == GameManagerModel.GameState.Paused || GameManagerModel._gameState == GameManagerModel.GameState.Revive
	     || GameManagerModel._gameState == GameManagerModel.GameState.Prepare)
	    {
		    player.idleUpdate();
		    Camera.main.transform.position = player.transform.position + new Vector3(0, 0, -10);
	    }
	    else
	    {
		    player.MyUpdate();
		    foreach (RocketController rocket in rockets) {
			    rocket.MyUpdate();    
		    }
		
		    // When CheckForLifeTime returns true, the index steps back so the same slot is checked
		    // again. A rocket that leaves the list during the call therefore does not cause the
		    // next one to be skipped.
		    for (int i = 0 ; i < rockets.Count ; i++) {
			    if (rockets[i].CheckForLifeTime()) {
				    i--;
			    }
		    }

		    Camera.main.transform.position = player.transform.position + new Vector3(0, 0, -10);
		    CheckCollisions();
		    survive_time += Time.deltaTime;

		    Difficulty difficulty = Difficulty.NORMAL;
		    // A burst fires on the frame where survive_time rounds up to the head time point.
		    // Example: with a head of 12, any survive_time in (11, 12] matches. Burst frames skip
		    // both the regular timer and the in-screen check.
		    if (Mathf.Ceil(survive_time) == difficultyTimePoints[0]) {
			    difficulty = Difficulty.FAST_ROCKETS;
			    if (UnityEngine.Random.Range(0,2) == 0) {
				    difficulty = Difficulty.HIGH_DENSITY;
			    }
			    // Resetting the timer pushes the next regular spawn a full interval past the
			    // burst.
			    timeForNextRocket = 0f;
			    generateRocket(difficulty);
			    difficultyTimePoints.RemoveAt(0);
			    if (difficultyTimePoints.Count == 0) {
				    // The refill starts from the current rounded-up time, so the next burst is at
				    // least 10 s away.
				    calculateDifficultyTimePoints(Mathf.CeilToInt(survive_time));
			    }
		    }
		    else {
			    timeForNextRocket += Time.deltaTime;
			    if (timeForNextRocket > timeBetweenRockets) {
				    timeForNextRocket = 0f;
				    generateRocket(difficulty);
				    // The interval shrinks by 0.002 s per survived second and is recomputed only
				    // after a spawn. At 100 s it is 0.9 s, from 300 s on it stays at the 0.5 s
				    // floor, and fever forces 0.5 s.
				    timeBetweenRockets = 1.1f - survive_time * 0.002f;
				    timeBetweenRockets = Mathf.Max(timeBetweenRockets, 0.5f);
				    if (isInFeverMode) {
					    timeBetweenRockets = 0.5f;
				    }
			    }
			    CheckForInScreen();
		    }
	    }
    }

    /// <summary>
    /// Calls EnterTheScreen on a rocket once it comes within 5 units of the player. Only rockets
    /// with InScreen false are tested, and the fever timeout later destroys the rockets that are
    /// InScreen.
    /// </summary>
    public void CheckForInScreen() {
	    for (int i = 0 ; i < rockets.Count ; i++) {
		    RocketController rocket = rockets[i];
		    if (!rocket.InScreen) {
			    float distanceX = Mathf.Abs(rocket.transform.position.x - player.transform.position.x);
			    float distanceY = Mathf.Abs(rocket.transform.position.y - player.transform.position.y);

			    float distance = Mathf.Sqrt((distanceX * distanceX) + (distanceY * distanceY));
			    if (distance <= 5) {
				    rocket.EnterTheScreen();
			    }
		    }
	    }
    }
	
	/// <summary>
	/// Each call handles at most one hit, because the first trail hit, player hit or touching
	/// rocket pair it finds ends the call. Rockets marked willDieSoon are skipped for player and
	/// trail checks but still count in the rocket pair pass.
	/// </summary>
	public void CheckCollisions() {

		bool shouldFeverContinue = false;
		for (int i = 0; i < rockets.Count; i++) {
			RocketController rocket = rockets[i];
					
			if (rocket.willDieSoon) {
				continue;
			}

			if (isInFeverMode) {
				int positionNumber = player.longTrail.positionCount;

				// A rocket is cut when it lies within 0.05 units of any segment between
				// consecutive trail points. A trail with fewer than two points checks nothing.
				for (int j = 0 ; j < positionNumber - 1 ; j++) {
					Vector3 start = player.longTrail.GetPosition (j);
					Vector3 end = player.longTrail.GetPosition (j + 1);
					float distance = DistanceToFiniteLine (start, end, rocket.transform.position);
					if (distance <= 0.05f) {
						feverMultiplier++;
						// Random.Range with ints excludes the upper bound, so the base is 3, 4 or
						// 5. Example: with feverMultiplier at 3, the kill earns 9, 12 or 15.
						int earned = UnityEngine.Random.Range (3, 6) * feverMultiplier;
						rocket.showBonusTextAndDestroy (earned);
						UImanager.instance.PlayExpolosionAnimationFever (rocket.transform.position);
						rockets.Remove (rocket);
						ScoreManager.Instance.AddScore (earned);
						UImanager.instance.updateFever (feverMultiplier);
						UImanager.instance.updateScoreText (ScoreManager.CurrentScore ());
						return;
					}
				}
			} else {
				float distanceX = Mathf.Abs (rocket.transform.position.x - player.transform.position.x);
				float distanceY = Mathf.Abs (rocket.transform.position.y - player.transform.position.y);

				float distance = Mathf.Sqrt ((distanceX * distanceX) + (distanceY * distanceY));
				// Touching the player does not end the run here. It opens the revive UI, and the
				// state check stops that UI from reopening while the game is already in GameOver
				// or Revive.
				if (distance <= rocket.radius + player.radius) {
					if (GameManagerModel._gameState != GameManagerModel.GameState.GameOver && GameManagerModel._gameState != GameManagerModel.GameState.Revive)
					{
						ReviveScript.Instance.ShowReviveUI();
					}
					return;
				}
				// Only the first rocket inside feverRadius each frame adds charge, so several
				// close rockets do not fill the meter faster. With MAX_FEVER_TIME at 1.2 and
				// charging at half speed, about 2.4 s of near misses trigger fever.
				if (!isInFeverMode && distance <= feverRadius && !shouldFeverContinue) {
					if (feverTimePassed == 0f) {
						showFeverCircle ();
					}

					feverTimePassed += Time.deltaTime / 2;
					updateFeverCircle (feverTimePassed / MAX_FEVER_TIME);

					shouldFeverContinue = true;

					if (feverTimePassed >= MAX_FEVER_TIME) {
						goInFeverMode ();
						Handheld.Vibrate ();
					}
				}
			}


		}

		// Example: a charge of 0.5, from 1 s of near misses, takes another 1 s with no rocket near
		// to drain to zero, at which point the circle is hidden.
		if (!isInFeverMode && !shouldFeverContinue && feverTimePassed > 0) {
			feverTimePassed -= Time.deltaTime / 2;
			updateFeverCircle (feverTimePassed / MAX_FEVER_TIME);
			if (feverTimePassed <= 0) {
				feverTimePassed = 0;
				hideFeverCircle ();
			}
		}

		// Two rockets within the sum of their radii destroy each other for 8 points, or for the
		// fever formula during fever. rocket1 shows the bonus text, rocket2 is destroyed directly,
		// and both leave the list.
		for (int i = 0; i < rockets.Count - 1; i++) {
			RocketController rocket1 = rockets[i];
			for (int j = i + 1; j < rockets.Count; j++) {
				RocketController rocket2 = rockets[j];

				float distanceX = Mathf.Abs (rocket1.transform.position.x - rocket2.transform.position.x);
				float distanceY = Mathf.Abs (rocket1.transform.position.y - rocket2.transform.position.y);

				float distance = Mathf.Sqrt ((distanceX * distanceX) + (distanceY * distanceY));
				if (distance <= rocket1.radius + rocket2.radius) {
					int earned = 8;
					if (isInFeverMode) {
						feverMultiplier++;
						earned = UnityEngine.Random.Range (3, 6) * feverMultiplier;
					}
					rocket1.showBonusTextAndDestroy (earned);
					UImanager.instance.PlayExpolosionAnimationFever (rocket1.transform.position);
					rockets.Remove (rocket1);
					rockets.Remove (rocket2);
					collided_missile_count_in_game = collided_missile_count_in_game + 2;
					Destroy (rocket2.gameObject);
					ScoreManager.Instance.AddScore (earned);
					if (isInFeverMode) {
						UImanager.instance.updateFever (feverMultiplier);
					}
					UImanager.instance.updateScoreText (ScoreManager.CurrentScore ());
					return;
				}
			}
		}
	}

    private void shakeCamera() {
	    Camera.main.DOShakeRotation(1f,new Vector3(3f, 3f, 0), 10, 30f,true);
    }
	
    /// <summary>
    /// The charge resets to 0 so the meter starts over after fever. The circle stays visible
    /// because the coroutine now drives its fill down from 1.
    /// </summary>
    private void goInFeverMode() {
	    triggered_fever_count_in_game++;
	    shakeCamera();
	    feverTimePassed = 0f;
	    isInFeverMode = true;
	    SkyController.instance.SetColorsToPower();
	    StartCoroutine(feverTimeouter());
	    player.activateDeactivateLongTrail(true);
    }

    /// <summary>
    /// Counts 7 s of frame time and draws the remaining share on the circle. On the last tick it
    /// ends fever and removes and destroys each InScreen rocket, stepping the index back because
    /// DestroyMissile takes the rocket off the list.
    /// </summary>
    IEnumerator feverTimeouter() {
	    float timer = 7f;
	    while (timer > 0f)
	    {
		    timer -= Time.deltaTime;
		    updateFeverCircle (timer / 7f);
		    if (timer <= 0f) {
			    isInFeverMode = false;
			    feverMultiplier = 0;
			    UImanager.instance.hideFeverTexts();
			    player.activateDeactivateLongTrail (false);
			    SkyController.instance.SetColorsToNormal ();
			    for (int i = 0 ; i < rockets.Count ; i++) {
				    RocketController rocket = rockets[i];
				    if (rocket.InScreen) {
					    DestroyMissile (rocket);
					    Destroy (rocket.gameObject);
					    i--;
				    }
			    }
			    hideFeverCircle ();
		    }
		    yield return null;
	    }
    }
	
    private void showFeverCircle() {
	    feverCircleBg.gameObject.SetActive(true);
	    feverCircleFg.gameObject.SetActive(true);
    }

    private void updateFeverCircle(float percentage) {
	    feverCircleFg.fillAmount = percentage;
    }

    public void hideFeverCircle() {
	    feverCircleBg.gameObject.SetActive(false);
	    feverCircleFg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Appends ten ascending points. The first is 10 to 14 s after minValue, and each later one is
    /// 7 to 21 s after the previous point. Example: minValue 0 with draws of 12 and 15 gives 12,
    /// then 27.
    /// </summary>
    private void calculateDifficultyTimePoints(int minValue) {
	    for (int i = 0 ; i < 10 ; i++) {
		    if (i == 0) {
			    difficultyTimePoints.Add(minValue + UnityEngine.Random.Range(10, 15));
		    } else {
			    int next = difficultyTimePoints[i - 1];
			    difficultyTimePoints.Add(next + UnityEngine.Random.Range(7, 22));
		    }
	    }

	    string debugString = String.Empty;
	    for (int i = 0 ; i < 10 ; i++) {
		    debugString += (difficultyTimePoints[i].ToString() + " ");
	    }
    }

    /// <summary>
    /// Plays the explosion and drops the rocket from the list but leaves its object alive, so the
    /// caller must destroy it, as feverTimeouter does.
    /// </summary>
    public void DestroyMissile(RocketController missile) {
	    UImanager.instance.PlayExpolosionAnimationFever(missile.transform.position);
	    rockets.Remove(missile);
    }

    /// <summary>
    /// These subscriptions are paired with the ones in OnDisable, so a disabled manager receives no
    /// scene or data events.
    /// </summary>
    private void OnEnable()
    {
	    SceneManager.sceneLoaded += SceneManager_sceneLoaded;
	    PhoenixAPIModel.DataUpdated += PhoenixAPIModel_DataUpdated;

    }

    private void PhoenixAPIModel_DataUpdated(bool obj)
    {
	    if (obj) GameManagerModel.SetData();
    }

    /// <summary>
    /// CheckCollisions adds its points straight to ScoreManager, so score here only counts values
    /// passed through this method.
    /// </summary>
    public void incrementScore(int val) {
	    score += val;
	    ScoreManager.Instance.AddScore(val);
	    UImanager.instance.updateScoreText(ScoreManager.CurrentScore());
    }

    /// <summary>
    /// Returns the distance from pnt to the nearest point of the segment; clamping d keeps that
    /// point between the ends.
    /// </summary>
    public static float DistanceToFiniteLine(Vector3 start, Vector3 end, Vector3 pnt) {
	    // For a zero-length segment, Normalize leaves line at zero and d clamps to 0, so the
	    // result is the distance to start.
	    var line = (end - start);
	    var len = line.magnitude;
	    line.Normalize();

	    var v = pnt - start;
	    var d = Vector3.Dot(v, line);
	    d = Mathf.Clamp(d, 0f, len);
	    var returnValue = start + line * d;
		
	    return Vector3.Distance(returnValue, pnt);
    }
    
    private void OnDisable()
    {
	    SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
	    PhoenixAPIModel.DataUpdated -= PhoenixAPIModel_DataUpdated;
    }

    private void SceneManager_sceneLoaded(Scene loadedScene, LoadSceneMode mode)
    {
	    // Each of the three named scenes turns multi-touch off, and any other scene leaves the
	    // setting unchanged.
	    if (loadedScene.name == GameManagerModel.SceneNames.LoadingScene.ToString())
	    {
		    GameManagerModel.SetMultiTouch(false);
	    }
	    else if (loadedScene.name == GameManagerModel.SceneNames.HomeScene.ToString())
	    {
		    GameManagerModel.SetMultiTouch(false);
	    }
	    
	    else if (loadedScene.name == GameManagerModel.SceneNames.PlayScene.ToString())
	    {
		    GameManagerModel.SetMultiTouch(false);
	    }
    }
    
    /*==================Phoenix Managements*/
    
    public static void GameState(GameManagerModel.GameState state)
    {
	    // Start and every state helper below route their state changes through this call.
	    GameManagerModel.AlneZotateChanged(state);
    }
    
    /// <summary>
    /// Revive and Pause call SetMixer(true), while GameOver, Playing and Prepare call
    /// SetMixer(false).
    /// </summary>
    public void GameOver()
    {
	    GameState(GameManagerModel.GameState.GameOver);
	    PhoenixSound.Instance.SetMixer(false);

    }

    public void Revive()
    {
	    GameState(GameManagerModel.GameState.Revive);
	    PhoenixSound.Instance.SetMixer(true);

    }
    
    public void Playing()
    {
	    GameState(GameManagerModel.GameState.Playing);
	    PhoenixSound.Instance.SetMixer(false);

    }

    public void Prepare()
    {
	    GameState(GameManagerModel.GameState.Prepare);
	    PhoenixSound.Instance.SetMixer(false);
    }
    
    public void Pause()
    {
	    GameState(GameManagerModel.GameState.Paused);
	    PhoenixSound.Instance.SetMixer(true);
    }
}
