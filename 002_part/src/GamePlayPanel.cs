/*
 * Drives the in-game HUD. On enable it subscribes to static events from the vehicle, zombie,
 * power-up, game play and event managers, then refreshes every widget from their current state; on
 * disable it removes the same handlers. Event handlers show and hide the kick buttons, enable or
 * grey out power-up buttons by their counts, start, pause and resume power-up progress bars, and
 * spawn coin and kill-point popups. Button callbacks pass taps straight to the player and vehicle
 * controllers. A coroutine refreshes the distance label every 0.1 seconds while the panel is
 * active.
 */
using UnityEngine;
using System.Collections;

public class GamePlayPanel : MonoBehaviour {

	
	/// <summary>
	/// A power-up's BoxCollider enabled flag decides whether it can be tapped, while its UIButton
	/// state only sets the look, so the code below changes the two together.
	/// </summary>
	[Header ("Controllers")]
	public BoxCollider helthPowerUp;
	public BoxCollider doubleXPowerUp;
	public BoxCollider shieldPowerUp;
	public BoxCollider shockPowerUp;
	
	/// <summary>
	/// ShowPowerUpsCounter writes these labels as "x" followed by at least two digits.
	/// </summary>
	public UILabel helthPowerUpCounter;
	public UILabel doubleXPowerUpCounter;
	public UILabel shieldPowerUpCounter;
	public UILabel shockPowerUpCounter;

	public GameObject vehicleMovementController;
	public GameObject leftKick;
	public GameObject rightKick;
	public NGUITweenSlider healthSlider;
	/// <summary>
	/// OnEnable turns this on after a 0.5 s delay, and OnDisable turns it off again.
	/// </summary>
	public GameObject healthBarSprite;

	public GameObject shootButton;
	public GameObject powerUps;

	[Header ("Others")]
	public UILabel currentDistanceLabel;
	public UILabel noOfKilledZombies;
	public GameObject bloodFx;
	public GameObject silverCoinPrefab;
	public GameObject nKillPrefab;
	public GameObject pauseButton;

	public GameObject newRecordText;

	/// <summary>
	/// Every silver coin popup tweens to this object's local position.
	/// </summary>
	[SerializeField] Transform _coinEffectTarget;
	/// <summary>
	/// Adds listeners when UI is shown on sceen.
	/// </summary>
	void OnEnable () {
		// Show tutorial if required. It hides this panel, which cannot be done while the panel is
		// being activated, so it starts on the next frame.
		if (TutorialManager.Instance.isPlaying && !GameManager.Instance.inVrMode) {
			TutorialManager.Instance.Invoke ("StartTutorial", 0);
		} else {
			// Distance polling starts only when no tutorial runs; on the tutorial path the label
			// keeps the value set by the single refresh further down.
			StartCoroutine (UpdateCurrentDistanceOnUIEnumerator ());
		}

		// These events are static, so each += here has a matching -= in OnDisable; a handler left
		// attached would keep calling this panel after it is hidden or destroyed.
		GamePlayManager.GamePlayOverCinematic += OnGameOver;
		VehicleController.VehicleHealthUpdated += ShowUpdatedVehicleHealth;
		VehicleController.NoOfKilledZombieUdated += ShowUpdatedNoOfZombiesKilled;
		ZombiesManager.OnZombieClimbedToLeft += ShowLeftKick;
		ZombiesManager.OnZombieClimbedToRight += ShowRightKick;
		ZombiesManager.OnLeftSideClimbedZombieKilled += HideLeftKick;
		ZombiesManager.OnRightSideClimbedZombieKilled += HideRightKick;
		PowerUpsManager.OnPowerUpCounterUpdated += ShowPowerUpsCounter;
		// StartPowerUp calls its handlers in subscription order, so the button is greyed out first
		// and its progress bar starts after.
		PowerUpsManager.StartPowerUp += DisablePowerUp;
		PowerUpsManager.StartPowerUp += EnablePowerUpProgress;
		PowerUpsManager.EndPowerUp += EnablePowerUp;
		EventManager.LeftKick += OnLeftKick;
		EventManager.RightKick += OnRightKick;
		EventManager.KickAnimationOver += OnKickAnimationOver;
		EventManager.VehicleControlModeChanged += ShowUiOfVehicleMovementController;
		EventManager.ShowSilverCoinEffect += ShowSilverCoinEffect;

		// Every widget is refreshed from current state, because events raised while the panel was
		// off never reached it.
		pauseButton.SetActive (true);
		ShowUpdatedCurrentDistance ();
		ShowUpdatedVehicleHealth ();
		// The 0.5 s delay matches the length of the health slider tween started just above.
		Invoke("EnableVehicleHealthSprite", 0.5f);
		ShowUpdatedNoOfZombiesKilled ();
		ShowPowerUps ();
		ShowUiOfVehicleMovementController ();
		ShowControllers ();
		ShowVFXs ();


	}

	void Start () {
	}

	/// <summary>
	/// Removes listeners when UI is off.
	/// </summary>
	void OnDisable () {
		GamePlayManager.GamePlayOverCinematic -= OnGameOver;
		VehicleController.VehicleHealthUpdated -= ShowUpdatedVehicleHealth;
		VehicleController.NoOfKilledZombieUdated -= ShowUpdatedNoOfZombiesKilled;
		ZombiesManager.OnZombieClimbedToLeft -= ShowLeftKick;
		ZombiesManager.OnZombieClimbedToRight -= ShowRightKick;
		ZombiesManager.OnLeftSideClimbedZombieKilled -= HideLeftKick;
		ZombiesManager.OnRightSideClimbedZombieKilled -= HideRightKick;
		PowerUpsManager.OnPowerUpCounterUpdated -= ShowPowerUpsCounter;
		PowerUpsManager.StartPowerUp -= DisablePowerUp;
		PowerUpsManager.StartPowerUp -= EnablePowerUpProgress;
		PowerUpsManager.EndPowerUp -= EnablePowerUp;
		EventManager.LeftKick -= OnLeftKick;
		EventManager.RightKick -= OnRightKick;
		EventManager.KickAnimationOver -= OnKickAnimationOver;
		EventManager.VehicleControlModeChanged -= ShowUiOfVehicleMovementController;
		EventManager.ShowSilverCoinEffect -= ShowSilverCoinEffect;

		// Hiding the sprite here means the next enable shows it only after its delay again.
		healthBarSprite.SetActive(false);
	}

	private void ShowControllers () {
		// With auto kick on, the kick buttons keep whatever state they had; otherwise each one
		// shows only while a zombie is on that side.
		shootButton.SetActive (!GamePlayManager.Instance.isAutoShoot);
		if (!GamePlayManager.Instance.isAutoKick) {
			leftKick.SetActive (ZombiesManager.Instance.isZombieClimbedToLeftSide);
			rightKick.SetActive (ZombiesManager.Instance.isZombieClimbedToRightSide);
		}

	}

	private void ShowPowerUps () {
		powerUps.SetActive (true);
		ShowPowerUpsCounter (PowerUps.Health);
		ShowPowerUpsCounter (PowerUps.DoubleX);
		ShowPowerUpsCounter (PowerUps.Shock);
		ShowPowerUpsCounter (PowerUps.Shield);
		// This runs after the counters, so running power-ups resume their bars and idle ones
		// reset.
		UnPausePowerUpProgress ();
	}

	/// <summary>
	/// Shows the VFXs.
	/// </summary>
	private void ShowVFXs () {
		bloodFx.SetActive (false);
		// The record text stays visible only if it is already showing and the score manager
		// reports it as shown; in every other case it is hidden.
		if (ScoreManager.Instance.newRecordTextShown && newRecordText.activeSelf) {
			newRecordText.SetActive (true);
		} else {
			newRecordText.SetActive (false);
		}
	}

	//--------------------------------------------
	//
	//		Coin effetcts in UI
	//
	//--------------------------------------------

	/// <summary>
	/// Shows the silver coin effect.
	/// </summary>
	/// <param name="originPos">Origin position.</param>
	private void ShowSilverCoinEffect (Vector3 originPos) {
		// Calulate position of coin in local coordinates of the panel
		originPos = NGUIMath.WorldToLocalPoint (originPos, Camera.main, transform.parent.GetComponent<Camera> (), transform);
		// The popup is parented to this panel, and its tween runs from the converted origin to the
		// target's local position; it is destroyed after 0.5 s.
		GameObject tempSilverCoin = Instantiate (silverCoinPrefab, originPos, Quaternion.identity) as GameObject;
		tempSilverCoin.transform.parent = transform;
		tempSilverCoin.GetComponent<TweenPosition> ().from = originPos;
		tempSilverCoin.GetComponent<TweenPosition> ().to = _coinEffectTarget.localPosition;
		Destroy (tempSilverCoin, 0.5f);
		// The kill-point label starts at the same converted point.
		ShowNKillEffect (originPos);
	}

	/// <summary>
	/// Shows the n kill effect.
	/// </summary>
	/// <param name="originPos">Origin position.</param>
	private void ShowNKillEffect (Vector3 originPos) {
		GameObject tempNKill = Instantiate (nKillPrefab, originPos, Quaternion.identity) as GameObject;
		// The label shows the points of the last kill, so 10 gives "+10"; it floats 100 units up
		// and is destroyed after 1.1 s.
		tempNKill.GetComponent<UILabel> ().text = "+" + VehicleController.Instance.lastZombieKillPoint;
		tempNKill.transform.parent = transform;
		tempNKill.GetComponent<TweenPosition> ().from = originPos;
		tempNKill.GetComponent<TweenPosition> ().to = originPos + Vector3.up * 100;
		Destroy (tempNKill, 1.1f);
	}

	private void EnableVehicleHealthSprite () {
		healthBarSprite.SetActive(true);
	}
	//--------------------------------------------
	//
	//			UI elements operations
	//
	//--------------------------------------------

	/// <summary>
	/// Pauses the power up progress.
	/// </summary>
	private void PausePowerUpProgress () {
		// Only the bars of running timed power-ups are paused, because Health has no bar.
		if (PowerUpsManager.Instance.isShieldEnable) {
			shieldPowerUp.transform.Find("Progress").GetComponent<ProgressBarController>().Pause();
		}
		if (PowerUpsManager.Instance.isShockEnable) {
			shockPowerUp.transform.Find("Progress").GetComponent<ProgressBarController>().Pause();
		}
		if (PowerUpsManager.Instance.isDoubleXEnable) {
			doubleXPowerUp.transform.Find("Progress").GetComponent<ProgressBarController>().Pause();
		}
	}

	/// <summary>
	/// Uns the pause power up progress.
	/// </summary>
	private void UnPausePowerUpProgress () {
		// Bars of running power-ups resume, and bars of inactive ones are reset.
		if (PowerUpsManager.Instance.isShieldEnable) {
			shieldPowerUp.transform.Find("Progress").GetComponent<ProgressBarController>().Resume();
		} else {
			shieldPowerUp.transform.Find("Progress").GetComponent<ProgressBarController>().Reset();
		}

		if (PowerUpsManager.Instance.isShockEnable) {
			shockPowerUp.transform.Find("Progress").GetComponent<ProgressBarController>().Resume();
		} else {
			shockPowerUp.transform.Find("Progress").GetComponent<ProgressBarController>().Reset();
		}

		if (PowerUpsManager.Instance.isDoubleXEnable) {
			doubleXPowerUp.transform.Find("Progress").GetComponent<ProgressBarController>().Resume();
		} else {
			doubleXPowerUp.transform.Find("Progress").GetComponent<ProgressBarController>().Reset();
		}
	}

	/// <summary>
	/// Raises the shoot event.
	/// </summary>
	public void Shoot () {
		PlayerController.Instance.Shoot ();
	}

	/// <summary>
	/// Moves the vehicle to left.
	/// </summary>
	public void MoveVehicleToLeft () {
		// The vehicle controller gets separate press and release calls for each side.
		VehicleController.Instance.OnLeftMovePressed ();
	}

	/// <summary>
	/// Stops the move vehicle to left.
	/// </summary>
	public void StopMoveVehicleToLeft () {
		VehicleController.Instance.OnLeftMoveRealesed ();
	}
	/// <summary>
	/// Moves the vehicle to right.
	/// </summary>
	public void MoveVehicleToRight () {
		VehicleController.Instance.OnRightMovePressed ();
	}

	/// <summary>
	/// Stops the move vehicle to right.
	/// </summary>
	public void StopMoveVehicleToRight () {
		VehicleController.Instance.OnRightMoveRealesed ();
	}
	/// <summary>
	/// Lefts the kick.
	/// </summary>
	public void LeftKick () {
		PlayerController.Instance.LeftKick ();
	}

	/// <summary>
	/// Rights the kick.
	/// </summary>
	public void RightKick () {
		PlayerController.Instance.RightKick ();
	}

	/// <summary>
	/// Raises the health power up click event.
	/// </summary>
	public void OnHealthPowerUpClick () {
		VehicleController.Instance.OnHealthPowerUpUsed ();
	}

	/// <summary>
	/// Raises the shield power up click event.
	/// </summary>
	public void OnShieldPowerUpClick () {
		VehicleController.Instance.OnShieldPowerUpUsed ();
	}

	/// <summary>
	/// Raises the shock power up click event.
	/// </summary>
	public void OnShockPowerUpClick () {
		VehicleController.Instance.OnShockPowerUpUsed ();
	}

	/// <summary>
	/// Raises the double X power up click event.
	/// </summary>
	public void OnDoubleXPowerUpClick () {
		VehicleController.Instance.OnDoubleXPowerUpUsed ();
	}

	/// <summary>
	/// Hides the blood fx.
	/// </summary>
	public void HideBloodFx () {
		bloodFx.SetActive (false);
	}

	/// <summary>
	/// Raises the pause button click event.
	/// </summary>
	public void OnPauseButtonClick () {
		SoundController.Instance.PlaySFX ("ButtonClick", null);
		// Progress bars are paused before the game pauses; UnPausePowerUpProgress is their
		// counterpart and runs from OnEnable.
		PausePowerUpProgress ();
		GameManager.Instance.PauseGame ();
	}

	/// <summary>
	/// Shows the new record text.
	/// </summary>
	public void ShowNewRecordText () {
		newRecordText.SetActive (true);
		// Restarting the typewriter makes the text type out again on each show.
		newRecordText.GetComponent<TypewriterEffect> ().ResetToBeginning ();
	}

	/// <summary>
	/// Hides the new record text.
	/// </summary>
	public void HideNewRecordText () {
		newRecordText.SetActive (false);
	}
	//--------------------------------------------
	//
	//		Update UI with latest data
	//
	//--------------------------------------------
	/// <summary>
	/// Updates the current player's position on UI.
	/// </summary>
	/// <returns>The current distance on UI enumerator.</returns>
	private IEnumerator UpdateCurrentDistanceOnUIEnumerator () {
		// The activeSelf check ends the loop once the object is off. The first refresh comes 0.1 s
		// after start, which is why OnEnable also refreshes the label directly.
		while (gameObject.activeSelf) {
			yield return new WaitForSeconds (0.1f);
			ShowUpdatedCurrentDistance ();
		}
	}

	/// <summary>
	/// Shows the updated current distance.
	/// </summary>
	private void ShowUpdatedCurrentDistance () {
		// The number is padded to four digits, so 42 shows as "0042"; larger values show all their
		// digits.
		currentDistanceLabel.text = ScoreManager.Instance.CurrentDistance.ToString ("0000");
	}

	/// <summary>
	/// Shows updated vehicle health.
	/// </summary>
	private void ShowUpdatedVehicleHealth () {
		// Health is read on a 0 to 100 scale and tweened over 0.5 s, so 75 moves the slider to
		// 0.75.
		healthSlider.Begin (healthSlider.slider, 0.5f, VehicleController.Instance.vehicleHealth/100f);

		ShowBloodFxEffect ();
	}

	/// <summary>
	/// Shows the updated no of zombies killed.
	/// </summary>
	private void ShowUpdatedNoOfZombiesKilled () {
		// The count is padded to three digits, so 7 shows as "007".
		noOfKilledZombies.text = ScoreManager.Instance.NoOfZombiesKilled.ToString ("000");
	}

	/// <summary>
	/// Shows the left kick.
	/// </summary>
	private void ShowLeftKick () {
		// With auto kick on, the climb event leaves the button hidden.
		if (GamePlayManager.Instance.isAutoKick) {
			return;
		}
		leftKick.SetActive (true);
		// The collider and Normal state are restored because OnRightKick may have locked this
		// button while it was showing.
		leftKick.GetComponent<Collider> ().enabled = true;
		leftKick.GetComponent<UIButton> ().SetState (UIButtonColor.State.Normal, false);
	}

	/// <summary>
	/// Hides the left kick.
	/// </summary>
	private void HideLeftKick () {
		leftKick.SetActive (false);
	}

	/// <summary>
	/// Shows the right kick.
	/// </summary>
	private void ShowRightKick () {
		if (GamePlayManager.Instance.isAutoKick) {
			return;
		}
		rightKick.SetActive (true);
		rightKick.GetComponent<Collider> ().enabled = true;
		rightKick.GetComponent<UIButton> ().SetState (UIButtonColor.State.Normal, false);
	}

	/// <summary>
	/// Hides the right kick.
	/// </summary>
	private void HideRightKick () {
		rightKick.SetActive (false);
	}

	/// <summary>
	/// Shows the power ups counter.
	/// </summary>
	/// <param name="type">Type.</param>
	private void ShowPowerUpsCounter (PowerUps type) {
		// For example, a count of 3 gives "x03" and 120 gives "x120".
		int counter = PowerUpsManager.Instance.GetCounterOfPowerUp (type);
		string strCounter = "x" + counter.ToString ("00");
		switch (type) {
		case PowerUps.Health:
			helthPowerUpCounter.text = strCounter;
			// Each case first greys the button out, then re-enables it only if that power-up is
			// not running; Health has no running phase, so it is always re-checked. EnablePowerUp
			// still requires a count above zero and auto power-up off.
			helthPowerUp.enabled = false;
			DisablePowerUp (type);
			EnablePowerUp (type);
			break;
		case PowerUps.Shield:
			shieldPowerUpCounter.text = strCounter;
			shieldPowerUp.enabled = false;
			DisablePowerUp (type);
			if (!PowerUpsManager.Instance.isShieldEnable) {
				EnablePowerUp (type);
			}
			break;
		case PowerUps.Shock:
			shockPowerUpCounter.text = strCounter;
			shockPowerUp.enabled = false;
			DisablePowerUp (type);
			if (!PowerUpsManager.Instance.isShockEnable) {
				EnablePowerUp (type);
			}
			break;
		// The DoubleX case leaves its collider to DisablePowerUp, which turns it off as well.
		case PowerUps.DoubleX:
			doubleXPowerUpCounter.text = strCounter;
			DisablePowerUp (type);
			if (!PowerUpsManager.Instance.isDoubleXEnable) {
				EnablePowerUp (type);
			}
			break;
		}
	}

	/// <summary>
	/// Disables the power up.
	/// </summary>
	/// <param name="type">Type.</param>
	private void DisablePowerUp (PowerUps type) {
		// This greys out the button and turns off its collider, whatever the count, so taps are
		// ignored.
		switch (type) {
		case PowerUps.Health:
			helthPowerUp.gameObject.GetComponent<UIButton> ().SetState(UIButtonColor.State.Disabled, true);
			helthPowerUp.enabled = false;
			break;
		case PowerUps.Shield:
			shieldPowerUp.enabled = false;
			shieldPowerUp.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
			break;
		case PowerUps.Shock:
			shockPowerUp.enabled = false;
			shockPowerUp.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
			break;
		case PowerUps.DoubleX:
			doubleXPowerUp.enabled = false;
			doubleXPowerUp.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
			break;
		}
	}

	/// <summary>
	/// Enables the power up.
	/// </summary>
	/// <param name="type">Type.</param>
	private void EnablePowerUp (PowerUps type) {
		// With auto power-up on, buttons stay disabled. Otherwise a button is re-enabled only when
		// its count is above zero, so an empty power-up stays grey.
		if (GamePlayManager.Instance.isAutoPowerUp) {
			return;
		}
		int counter = PowerUpsManager.Instance.GetCounterOfPowerUp (type);
		switch (type) {
		case PowerUps.Health:
			if (counter > 0) {
				helthPowerUp.enabled = true;
				helthPowerUp.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
			}
			break;
		case PowerUps.Shield:
			if (counter > 0) {
				shieldPowerUp.enabled = true;
				shieldPowerUp.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
			}
			break;
		case PowerUps.Shock:
			if (counter > 0) {
				shockPowerUp.enabled = true;
				shockPowerUp.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
			}
			break;
		case PowerUps.DoubleX:
			if (counter > 0) {
				doubleXPowerUp.enabled = true;
				doubleXPowerUp.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
			}
			break;
		}
	}
	/// <summary>
	/// While a left kick plays, a visible right kick button is locked, and OnRightKick does the
	/// reverse; OnKickAnimationOver unlocks both.
	/// </summary>
	private void OnLeftKick () {
		if (rightKick.activeSelf) {
			rightKick.GetComponent<Collider> ().enabled = false;
			rightKick.GetComponent<UIButton> ().SetState (UIButtonColor.State.Disabled, true);
		}
	}

	private void OnRightKick () {
		if (leftKick.activeSelf) {
			leftKick.GetComponent<Collider> ().enabled = false;
			leftKick.GetComponent<UIButton> ().SetState (UIButtonColor.State.Disabled, true);
		}
	}

	/// <summary>
	/// Only buttons that are still shown get unlocked; hidden ones get a fresh state in
	/// ShowLeftKick or ShowRightKick.
	/// </summary>
	private void OnKickAnimationOver () {
		if (rightKick.activeSelf) {
			rightKick.GetComponent<Collider> ().enabled = true;
			rightKick.GetComponent<UIButton> ().SetState (UIButtonColor.State.Normal, false);
		}
		if (leftKick.activeSelf) {
			leftKick.GetComponent<Collider> ().enabled = true;
			leftKick.GetComponent<UIButton> ().SetState (UIButtonColor.State.Normal, false);
		}
	}

	private void ShowUiOfVehicleMovementController () {
		// The on-screen move controls appear only in Manual control mode and are hidden in every
		// other mode.
		vehicleMovementController.SetActive (DataManager.Instance.vehicleControlMode.Equals (VehicleControlMode.Manual));
	}

	private void ShowBloodFxEffect () {
		// Health of 100 or more shows no blood. Any lower value restarts the 0.25 s scale tween
		// from its beginning, even if it is already playing.
		if (VehicleController.Instance.vehicleHealth < 100f) {
			bloodFx.SetActive (true);
			bloodFx.GetComponent<TweenScale> ().duration = 0.25f;
			bloodFx.GetComponent<TweenScale> ().ResetToBeginning ();
			bloodFx.GetComponent<TweenScale> ().PlayForward ();
		}
	}

	private void OnGameOver () {
		// Every control is hidden at the game over cinematic, while the distance label keeps
		// updating as long as the panel stays active.
		pauseButton.SetActive (false);
		powerUps.SetActive (false);
		shootButton.SetActive (false);
		vehicleMovementController.SetActive (false);
		leftKick.SetActive (false);
		rightKick.SetActive (false);
	}
	//--------------------------------------------
	//
	//		Power up operations on vehicle
	//
	//--------------------------------------------
	private void EnablePowerUpProgress (PowerUps type) {
		// Timed bars run for each power-up's duration from PowerUpsManager; Health has no bar.
		switch (type) {
		case PowerUps.Health:
			break;
		case PowerUps.Shield:
			shieldPowerUp.transform.Find ("Progress").GetComponent<ProgressBarController> ().StartProgressBar (PowerUpsManager.Instance.shieldTime, false);
			break;
		case PowerUps.Shock:
			shockPowerUp.transform.Find ("Progress").GetComponent<ProgressBarController> ().StartProgressBar (PowerUpsManager.Instance.shockTime, false);
			break;
		case PowerUps.DoubleX:
			doubleXPowerUp.transform.Find ("Progress").GetComponent<ProgressBarController> ().StartProgressBar (PowerUpsManager.Instance.doubleXTime, false);
			break;
		}
	}
}
