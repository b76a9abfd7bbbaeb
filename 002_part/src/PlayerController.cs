/*
 * Turns player input into gunfire and left or right kicks, and can run both automatically. Game
 * start, pause, unpause and game-over events switch the auto flags on and off. Zombie climb and
 * kill events keep a list of sides that need kicking. Kicks are gated by _isKicked, which only
 * KickAnimationOver clears. Bullets come from a pool of five and are returned through
 * DisposeBullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : Singleton<PlayerController> {
	
	public GameObject gunPoint;

	public GameObject bullet;

	public GameObject muzzleFlash;

	private PoolManager _bulletPool;

	private bool _isKicked = false;

	private bool _canAutoShoot;

	private bool _canAutoKick;

	private IEnumerator _autoKickEnumeratorHelper;
	
	/// <summary>
	/// One entry per climbed zombie while auto kick is on: 0 for left, 1 for right. Duplicates are
	/// kept, so with {0,0,1} the left side is picked two times in three.
	/// </summary>
	private List<int> _kickIDList = new List<int>();
	
    void OnEnable(){
		GamePlayManager.GamePlayStart += StartAutoControllers;
		GamePlayManager.GamePlayOverCinematic += StopAutoControllers;
		GameManager.GamePause += StopAutoControllers;
		GameManager.GameUnPause += StartAutoControllers;
		ZombiesManager.OnZombieClimbedToLeft += OnZombieClimbedToLeftSide;
		ZombiesManager.OnZombieClimbedToRight += OnZombieClimbedToRightSide;
		ZombiesManager.OnLeftSideClimbedZombieKilled += OnLeftSideClimbedZombieKilled;
		ZombiesManager.OnRightSideClimbedZombieKilled += OnRightSideClimbedZombieKilled;
    }

	void Start(){
		// Both Shoot and auto fire draw bullets from this pool, built from the bullet prefab with
		// a size of 5.
		_bulletPool = new PoolManager(bullet, 5, true);
	}

	void OnDisable(){
		GamePlayManager.GamePlayStart -= StartAutoControllers;
		GamePlayManager.GamePlayOverCinematic -= StopAutoControllers;
		GameManager.GamePause -= StopAutoControllers;
		GameManager.GameUnPause -= StartAutoControllers;
		ZombiesManager.OnZombieClimbedToLeft -= OnZombieClimbedToLeftSide;
		ZombiesManager.OnZombieClimbedToRight -= OnZombieClimbedToRightSide;
		ZombiesManager.OnLeftSideClimbedZombieKilled -= OnLeftSideClimbedZombieKilled;
		ZombiesManager.OnRightSideClimbedZombieKilled -= OnRightSideClimbedZombieKilled;
	}
	
	public void Shoot(){
		// Shooting works in play state or while the tutorial runs; otherwise the call does
		// nothing.
		if(Singleton<GameManager>.Instance.gameState.Equals(GameState.Play) || Singleton<TutorialManager>.Instance.isPlaying){
			StartCoroutine(FireBullet(1));
			if(EventManager.Shoot != null)
				EventManager.Shoot();
		}
	}
	
	public void LeftKick(){
		if(!_isKicked && (Singleton<GameManager>.Instance.gameState.Equals(GameState.Play) || Singleton<TutorialManager>.Instance.isPlaying)){
			// Set before the event is raised and cleared only by KickAnimationOver, so taps during
			// a kick are dropped.
			_isKicked = true;
			if(EventManager.LeftKick != null){
				EventManager.LeftKick();
			}
		}
	}
	
	public void RightKick(){
		if(!_isKicked && (Singleton<GameManager>.Instance.gameState.Equals(GameState.Play) || Singleton<TutorialManager>.Instance.isPlaying)){
			_isKicked = true;
			if(EventManager.RightKick != null){
				EventManager.RightKick();
			}
		}
	}
	
	public void KickAnimationOver(){
		if(EventManager.KickAnimationOver != null)
			EventManager.KickAnimationOver();
		// Listeners run while _isKicked is still true, so no new kick can start inside them.
		_isKicked = false;
	}
	
	public void DisposeBullet(GameObject bullet){
		_bulletPool.DisposePooledGameObject(bullet);
	}

	void StartAutoShoot(){
		if( Singleton<GamePlayManager>.Instance.isAutoShoot){
			// A loop still running is stopped first, so only one loop fires.
			StopCoroutine("AutoShootEnumerator");
			StartCoroutine("AutoShootEnumerator");
		}
	}

	void StartAutoKick(){
		// The stored enumerator keeps a single kick loop; further climb events only add list
		// entries while it runs.
		if( _autoKickEnumeratorHelper == null){
			_autoKickEnumeratorHelper = AutoKickEnumerator();
			StartCoroutine(_autoKickEnumeratorHelper);
		}
	}

	IEnumerator FireBullet(int count){
		int selectedGun = 1;
		// Bullets leave 0.1 s apart, and the flash and sound end after the last one.
		for (int i = 0; i < count; i++){
			muzzleFlash.SetActive(true);
			GameObject temp = _bulletPool.GetPooledGameObject();
			temp.transform.localPosition = gunPoint.transform.position;
			temp.name = "Bullet";
			switch (selectedGun){
				case 1:
					temp.gameObject.tag = "SimpleGun";
					break;
				case 2:
					temp.transform.tag = "ShotGun";
					break;
				case 3:
					temp.transform.tag = "MachineGun";
					break;
				case 4:
					temp.transform.tag = "Ak47Gun";
					break;
			}
			temp.SetActive(true);
			yield return new WaitForSeconds(0.1f);
		}
		Singleton<SoundController>.Instance.PlaySFX("SimpleGun", gunPoint.transform);
		muzzleFlash.SetActive(false);
	}
	
	IEnumerator AutoShootEnumerator(){
		// Each pass waits 0.1 s and then FireBullet's own 0.1 s, so auto fire gives about one
		// bullet every 0.2 s.
		while(_canAutoShoot){
			yield return new WaitForSeconds(0.1f);
			yield return StartCoroutine(FireBullet(1));
		}
	}
	
	IEnumerator AutoKickEnumerator(){
		// The loop ends once no side has a climbed zombie, even if the list still has entries.
		while( _canAutoKick && (Singleton<ZombiesManager>.Instance.isZombieClimbedToLeftSide || Singleton<ZombiesManager>.Instance.isZombieClimbedToRightSide)){
			if(_isKicked){
				// A running kick is waited out frame by frame instead of the 0.5 s pause, so the
				// next kick can follow at once.
				while(_isKicked){
					yield return new WaitForEndOfFrame();
				}
			}else{
				yield return new WaitForSeconds(0.5f);
			}
			if(_kickIDList.Count > 0){
				var random = UnityEngine.Random.Range(0, _kickIDList.Count);
				switch (_kickIDList[random]){
					case 0:
						// The side is checked again because the list and the climb flags are
						// updated by separate events.
						if(Singleton<ZombiesManager>.Instance.isZombieClimbedToLeftSide)
							LeftKick();
						break;
					case 1:
						if(Singleton<ZombiesManager>.Instance.isZombieClimbedToRightSide)
							RightKick();
						break;
				}
			}
			
		}
		// Cleared so the next climb event can start a fresh loop.
		_autoKickEnumeratorHelper = null;
	}
	
    #region Event Callback Methods
	void StartAutoControllers(){
		_canAutoShoot = true;
		// This only arms auto kick; the loop itself starts from the climb events.
		_canAutoKick = true;
		StartAutoShoot();
	}
	
	void StopAutoControllers(){
		// Running loops read these flags at their next check and end by themselves.
		_canAutoShoot = false;
		_canAutoKick = false;		
	}
	
	void OnZombieClimbedToLeftSide(){
		if(Singleton<GamePlayManager>.Instance.isAutoKick){
			_kickIDList.Add(0);
			StartAutoKick();
		}
	}
	
	void OnZombieClimbedToRightSide(){
		if(Singleton<GamePlayManager>.Instance.isAutoKick){
			_kickIDList.Add(1);
			StartAutoKick();
		}
	}
	
	void OnLeftSideClimbedZombieKilled(){
		// Removes only the first 0, matching one climb; removing a missing value changes nothing.
		_kickIDList.Remove(0);
	}
	
	void OnRightSideClimbedZombieKilled(){
		_kickIDList.Remove(1);
	}
    #endregion
}
