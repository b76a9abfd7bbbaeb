/*
 * Controls one zombie from activation to disposal. OnEnable re-reads type, health and climb
 * distance from ZombieController and resets every per-life flag, so the same object can be enabled
 * again. Move and ControlToClimb are protected so subclasses can walk the zombie and make it jump
 * onto the car's left or right side; ZombiesManager tracks which sides are occupied. A zombie dies
 * from bullets, from the car, from kicks once it has climbed, or when the shock power-up ends
 * while it is climbed. Kill notifies the managers and schedules Dispose, which calls
 * ZombiesManager.DisposeZombie.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ZombieController))]
public class ZombieBehaviour : MonoBehaviour
{
    ZombiesType zombieType;
    ZombieLerp zombieLerpScript;
    Animator _animator;
    GameObject _car;
    int _hitPoint;
    bool 
        _killed, _killedByShock, _canKicked, _isGoingToClimb;          // _killed = on killed; _killedByShock = killed by shock;
    float 
        yFactor, zFactor, 
        _yFactor, _zFactor;                                              // for simualting life drop and gravity
    protected float _xDistForClimb;
    protected int _myHelth;
    #region monobehaviour call backs
    void OnEnable()
    {
        // Cancels a SetClimbed still pending from a previous activation.
        CancelInvoke();
        zombieType = GetComponent<ZombieController>().zombieType;
        _xDistForClimb = GetComponent<ZombieController>().xDistForClimb;
        _myHelth = GetComponent<ZombieController>().health;
        _hitPoint = -1;
        // Starting values for the HitAnimation fall arc.
        yFactor = 0.018f; zFactor = -0.03f;
        _killed = false; _killedByShock = false; _isGoingToClimb = false; _canKicked = false;
        GetComponent<ZombieController>().isClimbedLeft = false; GetComponent<ZombieController>().isClimbedRight = false;
        GetComponent<ZombieController>().zombieShadow.SetActive(true);
        if (GetComponent<ZombieController>().zombieBloodHit != null)
            GetComponent<ZombieController>().zombieBloodHit.SetActive(false);
        GamePlayManager.GamePlayReset += OnGamePlayReset;
        GameManager.GamePause += OnGamePause;
        GameManager.GameUnPause += OnGameResume;
        // On the very first enable Start has not yet cached the animator, so it is still null.
        if (_animator != null)
            _animator.enabled = true;
        // Undoes the z-scale mirror that a right-side Type2 climb applies.
        if(zombieType.Equals(ZombiesType.Type2))
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, Mathf.Abs(transform.localScale.z));
        }
    }

    protected void Start()
    {
        _animator = GetComponent<Animator>();
        // The car is found by object name once and cached for every distance check.
        _car = GameObject.Find("Car");
        zombieLerpScript = GetComponent<ZombieLerp>();
    }

    void OnDisable()
    {
        if (zombieLerpScript != null)
        {
            zombieLerpScript.lerpPosition = 0;
            zombieLerpScript.enabled = false;
        }
        if (_animator != null)
            _animator.enabled = false;
        GamePlayManager.GamePlayReset -= OnGamePlayReset;
        GameManager.GamePause -= OnGamePause;
        GameManager.GameUnPause -= OnGameResume;
        // These two handlers are added only during a climb; removing one that was never added does
        // nothing.
        EventManager.KickAnimationOver -= CanKicked;
        PowerUpsManager.EndPowerUp -= KillByShock;
    }

    void OnTriggerEnter(Collider col)
    {
        if (!_killed)
        {
            // Bullets are matched by object name and the car by tag; neither counts while the
            // zombie is climbing.
            if (col.gameObject.name.Equals("Bullet") && !_isGoingToClimb)
                HitByBullet(col.gameObject);
            else if (col.tag.Equals("Car") && !_isGoingToClimb)
                HitByVehicle();

            // A leg collider counts only when the zombie is on a side and a kick animation has
            // just finished.
            if (GetComponent<ZombieController>().isClimbedLeft || GetComponent<ZombieController>().isClimbedRight)
            {
                if (_canKicked)
                {
                    if (col.gameObject.name.Equals("LeftLeg") || col.gameObject.name.Equals("RightLeg"))
                        Kicked();
                }
            }
        }
        // A zombie that reaches the reference collider alive and not climbing is disposed without
        // Kill, so no points or effects are produced.
        if (!_isGoingToClimb && !_killed && col.gameObject.tag.Equals("VehicleReferenceCollider"))
        {
            _killed = true;
            Dispose();
        }
    }
    #endregion monobehaviour call backs

    protected void ControlToClimb()
    {
        if (!_killed && !Singleton<PowerUpsManager>.Instance.isShieldEnable && !_isGoingToClimb)
        {
            // Climbing needs the zombie within 0.1 of the car in z and within _xDistForClimb in x.
            // The side follows x, and ZombiesManager allows one zombie per side; an x equal to the
            // car's takes neither branch.
            if (Mathf.Abs(transform.position.z - _car.transform.position.z) < 0.1f)
            {
                if (Mathf.Abs(transform.position.x - _car.transform.position.x) <= _xDistForClimb)
                {
                    if (transform.position.x < _car.transform.position.x && !Singleton<ZombiesManager>.Instance.isZombieClimbedToLeftSide)
                    {
                        zombieLerpScript.lerpPosition = 1;
                        Singleton<ZombiesManager>.Instance.ZombieClimbedToLeftSide();
                        Climb();
                    }
                    if (transform.position.x > _car.transform.position.x && !Singleton<ZombiesManager>.Instance.isZombieClimbedToRightSide)
                    {
                        zombieLerpScript.lerpPosition = 2;
                        Singleton<ZombiesManager>.Instance.ZombieClimbedToRightSide();
                        if (zombieType.Equals(ZombiesType.Type2))
                        {
                            // A Type2 on the right is turned straight and mirrored in z; OnEnable
                            // undoes the mirror.
                            transform.localRotation = Quaternion.Euler(0,0,0);
                            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y,-transform.localScale.z);
                        }
                        Climb();
                    }
                }
            }
        }
    }

    private void Climb()
    {
        // Setting this first blocks further climb checks and bullet or car hits during the jump.
        _isGoingToClimb = true;
        _animator.SetBool("isZombieJump", true);
        zombieLerpScript.enabled = true;
        _animator.SetBool("isZombieFight", true);
        _animator.speed = 1;
        EventManager.KickAnimationOver += CanKicked;
        // The side is recorded after 0.5 seconds, which gives the lerp time to move the zombie.
        Invoke("SetClimbed", 0.5f);
        GetComponent<ZombieController>().zombieShadow.SetActive(false);
    }

    void SetClimbed()
    {
        // The side is chosen from the position at this moment, not from the branch taken in
        // ControlToClimb.
        if (transform.position.x > _car.transform.position.x)
            GetComponent<ZombieController>().isClimbedRight = true;
        else
            GetComponent<ZombieController>().isClimbedLeft = true;
        // Only climbed zombies listen for the end of a power-up, so the shock kills only those.
        PowerUpsManager.EndPowerUp += KillByShock;
    }

    #region Hit and Kill functionalities
    void HitByBullet(GameObject bullet)
    {
        // Each bullet removes one health point and is handed back to PlayerController.
        _myHelth--;
        Singleton<PlayerController>.Instance.DisposeBullet(bullet);
        if (_myHelth <= 0)
        {
            Kill();
            // Kill already schedules a 2-second dispose; this 0.2-second one also runs and
            // disposes first.
            StartCoroutine(DisposeEnumerator(0.2f));
        }
        else
        {
            Singleton<SoundController>.Instance.PlaySFX("ZombieHit", transform);
        }
    }

    private void HitByVehicle()
    {
        // Kill runs first so _killed is set before the vehicle reacts, which stops repeated
        // triggers.
        Kill();
        Singleton<VehicleController>.Instance.OnZombieHitByVehicle(zombieType);
        StartCoroutine(HitAnimation());
    }

    void Kicked()
    {
        _canKicked = false;
        _myHelth--;
        // Health 2 or 1 plays a hit sound and shows blood. Any other value after the decrement,
        // including 0, negatives or 3 and above, kills.
        switch(_myHelth)
        {
            case 2:
                Singleton<SoundController>.Instance.PlaySFX("ZombieHit", transform);
                GetComponent<ZombieController>().zombieBloodHit.SetActive(true);
                break;
            case 1:
                Singleton<SoundController>.Instance.PlaySFX("ZombieHit", transform);
                GetComponent<ZombieController>().zombieBloodHit.SetActive(true);
                break;
            case 0:
                Kill();
                StartCoroutine(HitAnimation());
                break;
            default:
                Kill();
                StartCoroutine(HitAnimation());
                break;
        }
    }

    private void Kill()
    {
        _killed = true;
        Singleton<SoundController>.Instance.PlaySFX("ZombieDie", transform);
        if (zombieLerpScript != null)
        {
            zombieLerpScript.lerpPosition = 0;
            zombieLerpScript.enabled = false;
        }
        // Frees the occupied side in ZombiesManager so another zombie can climb there.
        if (GetComponent<ZombieController>().isClimbedLeft)
            Singleton<ZombiesManager>.Instance.LeftSideClimbedZombieKilled();
        else if (GetComponent<ZombieController>().isClimbedRight)
            Singleton<ZombiesManager>.Instance.RightSideClimbedZombieKilled();
        GameObject blood = Instantiate(GetComponent<ZombieController>().zombieBloodSplat) as GameObject;
        // Passing false keeps the splat's local transform, so it sits relative to the zombie.
        blood.transform.SetParent(transform, false);
        GetComponent<ZombieController>().zombieShadow.SetActive(false);
        // A shock kill raises zombieKilledByShock, which uses the shock point rules; Type1 gets no
        // death animation.
        if (!_killedByShock)
        {
            ZombiesManager.zombieKilled(zombieType);
            if (!zombieType.Equals(ZombiesType.Type1))
                _animator.SetBool("isZombieDeath", true);
        }
        else
            ZombiesManager.zombieKilledByShock(zombieType);
        EventManager.ShowSilverCoinEffect(transform.localPosition);
        StartCoroutine(DisposeEnumerator(2f));
    }
    #endregion Hit and Kill functionalities

    protected void Move()
    {
        // A fixed 0.0015 local units forward per call, so subclasses that call it every frame walk
        // at a per-frame pace.
        transform.Translate(0, 0, 0.0015f);
    }

    #region dispose
    void Dispose()
    {
        Singleton<ZombiesManager>.Instance.DisposeZombie(zombieType, gameObject);
    }
    #endregion dispose

    #region enumerators
    /// <summary>
    /// Counts unscaled seconds only while in Play, so a pause freezes the countdown; time is the
    /// number of play seconds before Dispose.
    /// </summary>
    IEnumerator DisposeEnumerator(float time)
    {
        float i = 0;
        while (i < 1)
        {
            if(Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
                i += Time.unscaledDeltaTime / time;
            yield return null;
        }
        Dispose();
    }

    IEnumerator HitAnimation()
    {

        // Offsets beyond ±0.07 from the car pick a side throw; anything between them is a centre
        // hit.
        if (transform.position.x - _car.transform.position.x > 0.07f)
            _hitPoint = 2;
        if (transform.position.x - _car.transform.position.x < -0.07f)
            _hitPoint = 1;
        if (transform.position.x - _car.transform.position.x <= 0.07f &&
            transform.position.x - _car.transform.position.x >= -0.07f)
            _hitPoint = 0;
        
        while (gameObject.activeSelf)
        {
            while (Singleton<GameManager>.Instance.gameState.Equals(GameState.Pause))
                yield return null;
            
            switch (_hitPoint)
            {
                case 0:
                    // Centre hit: y starts at 0.018 and drops 0.0008 per frame, so the zombie
                    // rises for about 22 frames and then falls, while z moves from -0.03 toward
                    // positive.
                    transform.Translate(0, yFactor, zFactor);
                    yFactor -= 0.0008f;
                    zFactor += 0.001f;
                    break;
                case 1:
                    transform.Translate(0.008f, yFactor, -0.015f);
                    yFactor -= 0.0008f;
                    break;
                case 2:
                    transform.Translate(-0.008f, yFactor, -0.015f);
                    yFactor -= 0.0008f;
                    break;
            }
            // Runs until the object is deactivated, and the inner loop holds the motion during
            // Pause.
            yield return new WaitForEndOfFrame();
        }
    }

    #endregion enumerators
    #region callbacks
    /// <summary>
    /// Unsubscribes itself so it runs only once, and sets _killedByShock before Kill so the shock
    /// event and its points are used.
    /// </summary>
    void KillByShock(PowerUps type)
    {
        // A zombie already killed (by a kick) is left to the dispose it has started.
        if(type.Equals(PowerUps.Shock) && !_killed)
        {
            _animator.SetBool("isZombieHited", true);
            PowerUpsManager.EndPowerUp -= KillByShock;
            _killedByShock = true;
            Kill();
        }
    }

    void OnGamePlayReset()
    {
        // Killed zombies already have a dispose scheduled, so only living ones are disposed here.
        if (!_killed)
            Dispose();
    }

    void OnGamePause()
    {
        // Stopping the animator freezes the animation pose while the game is paused.
        _animator.enabled = false;
    }

    void OnGameResume()
    {
        _animator.enabled = true;
    }

    void CanKicked()
    {
        _canKicked = true;
    }
    #endregion callbacks
}
