/*
 * Drives the player vehicle forward along the track each frame and steers it sideways from
 * accelerometer, keyboard or button, or gyroscope input, using the control mode stored in
 * DataManager. Update runs Control and then adds the shared movement vector to both vehicle and
 * camera; LateUpdate checks the side railings, shows sparks and trails, and reports distance.
 * Speed is held in currentSpeed, _lastSpeed and movement, which head movement, collisions and the
 * AccelerationControl coroutine all rewrite; each start of that coroutine first stops the one
 * stored in _accelerationControl. Every health change goes through UpdateHealth, which honours
 * immortality and the shield and ends gameplay at zero.
 */
using System.Collections;
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class VehicleController : Singleton<VehicleController>
{

    public delegate void GamePlayEvent();
    /// <summary>
    /// Raised by UpdateHealth after each applied health change, and only when it has subscribers.
    /// </summary>
    public static GamePlayEvent VehicleHealthUpdated;
    /// <summary>
    /// Raised by CountNZombiesKill after ScoreManager has been given the points.
    /// </summary>
    public static GamePlayEvent NoOfKilledZombieUdated;

    public VehicleControlMode myControlMode;
    public Transform vehicle;
    public Transform vehicleBody;
    [SerializeField]
    float _minYRotation, _maxYRotation, _cummulativeYRotation;

    [Header("VFX")]
    public GameObject shieldCover;
    public GameObject shockCover;
    public GameObject leftTrail, rightTrail, leftSpark, rightSpark;
    public int lastZombieKillPoint;
    public bool immortality;

    public Transform cameraTransform;

    Vector3 _startPos;
    /// <summary>
    /// _carXpos is the target sideways position, clamped to -0.4..0.35, and _carZangle is the body
    /// roll in degrees, clamped to -3..3. _smoothTime is the per-frame lerp factor set by the
    /// control mode, and _lastSpeed is the speed that AccelerationControl ramps back to.
    /// </summary>
    float _startSpeed, _lastCummulativeYRotation, _smoothTime, _carXpos, _xFactor, _carZangle, _targetSpeed, _xOffset = 0.35f,
        _xPosMinBound = -0.4f, _xPosMaxBound = 0.35f, _zAngleMinBound = -3, _zAngleMaxBound = 3, _lastSpeed;
    bool _moveLeft, _moveRight, _canMove, _isAccelerationControlRunning;

    /// <summary>
    /// All speeds are distance per frame, because Update adds movement to localPosition without
    /// Time.deltaTime; speedAt0 is the boundary between the two head-movement speed bands.
    /// </summary>
    public float currentSpeed = 0.02f, minSpeed = 0.01f, maxSpeed =0.1f, speedAt0 = 0.025f;

    public float speedChangeSensitivity = 0.001f;                    // new for headmovement control

    //                              HEALTH STATUS
    [Header("HEALTH")]
    public float vehicleHealth = 100;
    public float railingHitInjury = 0.1f, zombieHitByVehicleInjury = 5, zombieHitInjury = 3,
        treeObstacleHitInjury = 8, wallHitInjury = 12;

    Vector3 movement;
    IEnumerator _accelerationControl;
    #region monobehaviour callbacks
    /// <summary>
    /// Subscribes every gameplay, power-up and input handler that OnDisable removes. Reading the
    /// control mode here sets _smoothTime before the first frame.
    /// </summary>
    private void OnEnable()
    {
        GamePlayManager.GamePlayStart += OnGamePlayStart;
        GamePlayManager.GamePlayOverCinematic += OnGamePlayOver;
        GamePlayManager.GamePlayReset += OnGamePlayReset;
        ZombiesManager.zombieKilled += OnZombieKilled;
        ZombiesManager.zombieKilledByShock += OnZombieKilledByShock;
        PowerUpsManager.StartPowerUp += OnPowerUpStart;
        PowerUpsManager.EndPowerUp += OnPowerUpEnd;
        EventManager.VehicleControlModeChanged += SetVehicleControlMode;
        InputControllerForVRCamera.MovementOccured += ChangeCarSpeedOnHeadMovement;
        
        SetVehicleControlMode();
    }

    void Start()
    {
        // The start position and speed are kept for ResetProperties and for the distance reported
        // in LateUpdate.
        _startPos = vehicle.position;
        _startSpeed = currentSpeed;
        _lastSpeed = currentSpeed;
        movement = Vector3.forward * currentSpeed;
    }

    void Update()
    {
        if (_canMove && Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
        {
            Control();
            // Camera and vehicle get the same step, so the camera keeps its offset from the car.
            vehicle.localPosition += movement;
            cameraTransform.localPosition += movement;
            // Runs after Control has already written the body rotation, so the suspension easing
            // shows up in the next frame's roll.
            SimulateSuspension();
        }
    }

    private void LateUpdate()
    {
        if (_canMove && Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
        {
            BoundPosAndShowVFX();
            Singleton<ScoreManager>.Instance.UpdateCurrentDistance(vehicle.position.z - _startPos.z);
        }
        // While the shield is on, the cover grows 0.3 per frame from scale 1: 1.3, 1.6 … 3.1 after
        // seven frames, and then it stops because x is no longer below 3.
        if(Singleton<PowerUpsManager>.Instance.isShieldEnable)
        {
            if(shieldCover.transform.localScale.x < 3)
            {
                shieldCover.transform.localScale += new Vector3(0.3f, 0.3f, 0.4f);
            }
            
        }
        // Shrinks the cover by 0.2 per frame down to 1 while the shield flag is off but the cover
        // object is still active.
        if(!Singleton<PowerUpsManager>.Instance.isShieldEnable && shieldCover.activeSelf)
        {
            if(shieldCover.transform.localScale.x > 1)
            {
                shieldCover.transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
            }
        }
    }

    /// <summary>
    /// Removes exactly the handlers added in OnEnable so the static events stop calling a disabled
    /// controller.
    /// </summary>
    private void OnDisable()
    {
        InputControllerForVRCamera.MovementOccured -= ChangeCarSpeedOnHeadMovement;
        GamePlayManager.GamePlayStart -= OnGamePlayStart;
        GamePlayManager.GamePlayOverCinematic -= OnGamePlayOver;
        GamePlayManager.GamePlayReset -= OnGamePlayReset;
        ZombiesManager.zombieKilled -= OnZombieKilled;
        ZombiesManager.zombieKilledByShock -= OnZombieKilledByShock;
        PowerUpsManager.StartPowerUp -= OnPowerUpStart;
        PowerUpsManager.EndPowerUp -= OnPowerUpEnd;
        EventManager.VehicleControlModeChanged -= SetVehicleControlMode;
    }
    #endregion monobehaviour callbacks

    private void GetAccelerometerInput()
    {
        // The sideways step scales with speed, so a faster car moves further per frame for the
        // same tilt. At acceleration.x 0.5 and speed 0.02, x grows by 0.01 and the roll drops by
        // 4, which Control then clamps to -3.
        _xFactor = Input.acceleration.x * currentSpeed;
        _carZangle -= Input.acceleration.x * 8;
        _carXpos += _xFactor;
    }

    private void GetManualInput()
    {
        // Keyboard arrows or held UI buttons; left wins if both are active.
        if (Input.GetKey(KeyCode.LeftArrow) || _moveLeft)
        {
            MoveLeft();
        }
        else if (Input.GetKey(KeyCode.RightArrow) || _moveRight)
        {
            MoveRight();
        }
    }

    private void GetGyroscopeInput()
    {
        // Gyro mode combines tilt, scaled 1.8 times, with rotation rate. The lean term subtracts
        // angleFactor, which pulls the angle back toward the tilt-derived value each frame.
        float tx = Input.acceleration.x * currentSpeed * 1.8f;
        float angleFactor = _carZangle - Input.acceleration.x * 8;
        // The lateral step comes from the unbiased y rotation rate, with the tilt term tx added to
        // it.
        _xFactor = -Input.gyro.rotationRateUnbiased.y * currentSpeed;
        // After substitution the new roll is 3 × rate + 8 × acceleration.x, with no dependence on
        // the previous angle.
        _carZangle -= -Input.gyro.rotationRateUnbiased.y * 3f + angleFactor;
        _carXpos += _xFactor + tx;
    }

    private void Control()
    {
        switch (myControlMode)
        {
            case VehicleControlMode.Accelerometer:
                GetAccelerometerInput();
                break;
            case VehicleControlMode.Manual:
                GetManualInput();
                break;
            case VehicleControlMode.Gyroscope:
                GetGyroscopeInput();
                break;
        }
        // The clamps run after every input mode, so no mode can push the target or the roll past
        // the bounds.
        _carXpos = Mathf.Clamp(_carXpos, _xPosMinBound, _xPosMaxBound);
        _carZangle = Mathf.Clamp(_carZangle, _zAngleMinBound, _zAngleMaxBound);
        // Lerp moves only a fraction of the gap each frame. With _smoothTime 0.05, x at 0 and
        // target 0.35, the car reaches 0.0175 after one frame.
        vehicle.localPosition = Vector3.Lerp(vehicle.localPosition, new Vector3(_carXpos, vehicle.localPosition.y, vehicle.localPosition.z), _smoothTime);
        // Sets the absolute world rotation, so vehicleBody keeps only a roll around z.
        vehicleBody.eulerAngles = new Vector3(0, 0, _carZangle);
    }

    void SimulateSuspension()
    {
        // Eases the roll back toward zero by 0.2 per frame. An angle of exactly 0 is pushed to
        // 0.2, so at rest it alternates between 0 and 0.2.
        if (_carZangle > 0)
        {
            _carZangle -= 0.2f;
        }
        else
        {
            _carZangle += 0.2f;
        }
    }

    private void BoundPosAndShowVFX()
    {
        // Fires within 0.03 of the bound, for example beyond 0.32 on the right. Because the lerp
        // only nears its clamped target, a car held against the side stays in this zone and loses
        // 0.1 health every frame. With the shield on, the return also skips the left check, the
        // trails and the tyre update for this frame.
        if (vehicle.localPosition.x > _xPosMaxBound - 0.03f)
        {
            rightSpark.SetActive(true);
            // Jitters x by up to ±0.003 to shake the car against the railing.
            vehicle.localPosition = new Vector3(vehicle.localPosition.x + Random.Range(-0.003f, 0.003f), vehicle.localPosition.y, vehicle.localPosition.z);
            Singleton<SoundController>.Instance.PlaySFX("CarCrash", vehicle.transform);
            if (Singleton<PowerUpsManager>.Instance.isShieldEnable)
                return;
            UpdateHealth(-railingHitInjury);
        }
        else
            rightSpark.SetActive(false);
        if (vehicle.localPosition.x < _xPosMinBound + 0.03f)
        {
            leftSpark.SetActive(true);
            vehicle.localPosition = new Vector3(vehicle.localPosition.x + Random.Range(-0.003f, 0.003f), vehicle.localPosition.y, vehicle.localPosition.z);
            Singleton<SoundController>.Instance.PlaySFX("CarCrash", vehicle.transform);
            if (Singleton<PowerUpsManager>.Instance.isShieldEnable)
                return;
            UpdateHealth(-railingHitInjury);
        }
        else
            leftSpark.SetActive(false);

        // Trails show only when the roll is within 0.25 of the ±3 clamp, that is, during a hard
        // lean.
        if ((_carZangle >= 2.75f) || (_carZangle <= -2.75f))
        {
            leftTrail.SetActive(true);
            rightTrail.SetActive(true);
        }
        else
        {
            leftTrail.SetActive(false);
            rightTrail.SetActive(false);
        }

        Singleton<TyreController>.Instance.RotateAlongY(_carZangle);
    }

    #region Movement
    private void MoveLeft()
    {
        // Moves left by 0.35 × speed, which is 0.007 per frame at speed 0.02, and raises the roll
        // one degree per frame up to the +3 clamp.
        _carXpos -= _xOffset * currentSpeed;
        _carZangle++;
    }

    private void MoveRight()
    {
        _carXpos += _xOffset * currentSpeed;
        _carZangle--;
    }
    #endregion Movement

    private void SpeedControl()
    {
        // Using currentSpeed as the lower clamp bound keeps this step from lowering speed; it adds
        // 0.005 up to maxSpeed. ZombiesManager is then given the new speed together with the start
        // and maximum speeds.
        currentSpeed = Mathf.Clamp(currentSpeed + 0.005f, currentSpeed, maxSpeed);
        _lastSpeed = currentSpeed;
        movement = Vector3.forward * currentSpeed;
        Singleton<ZombiesManager>.Instance.ControlTimeSpanOfZombieGen(currentSpeed, _startSpeed, maxSpeed);
    }

    #region health status
    /// <summary>
    /// Positive values heal and negative values damage; the shield blocks only damage, while
    /// immortality blocks both, including the refill in ResetProperties. For example, 100 − 12
    /// gives 88, and healing 100 from 40 clamps to 100. Game over is requested only while the state
    /// machine reports "Play".
    /// </summary>
    void UpdateHealth(float injury)
    {
        if (immortality)
            return;
        if(Singleton<PowerUpsManager>.Instance.isShieldEnable && injury < 0)
            return;
        vehicleHealth += injury;
        vehicleHealth = Mathf.Clamp(vehicleHealth, 0, 100);
        if (VehicleHealthUpdated != null)
            VehicleHealthUpdated();
        if (vehicleHealth <= 0 && Singleton<GamePlayManager>.Instance.gamePlayStateMachine.CurrentState.Equals("Play"))
            Singleton<GamePlayManager>.Instance.OverGamePlay();
    }
    #endregion health status

    #region Player and Zombies hit VFX and controls
    /// <summary>
    /// Stopping the coroutine first keeps it from rewriting speed or movement after the reset
    /// values are set.
    /// </summary>
    void ResetProperties()
    {
        // The coroutine is stopped through the enumerator it was started with.
        if (_accelerationControl != null) StopCoroutine(_accelerationControl);
        _canMove = false;
        leftTrail.SetActive(false);
        rightTrail.SetActive(false);
        leftSpark.SetActive(false);
        rightSpark.SetActive(false);
        shieldCover.SetActive(false);
        shockCover.SetActive(false);
        currentSpeed = _startSpeed;
        _lastSpeed = _startSpeed;
        movement = Vector3.forward * currentSpeed;
        vehicle.position = _startPos;
        _carXpos = 0;
        _xFactor = 0;
        _carZangle = 0;
        _cummulativeYRotation = 0;
        _maxYRotation = 0;
        _minYRotation = 0;
        _lastCummulativeYRotation = 0;
        _isAccelerationControlRunning = false;
        _moveLeft = false;
        _moveRight = false;
        // Refills health through the 0..100 clamp and raises VehicleHealthUpdated so listeners see
        // the reset.
        UpdateHealth(100f);
    }

    void StartHealthPowerUp()
    {
        UpdateHealth(100);
    }

    void StartShieldPowerUp()
    {
        shieldCover.SetActive(true);
        // Setting the flag makes LateUpdate start growing the cover and makes the damage paths
        // skip damage.
        Singleton<PowerUpsManager>.Instance.isShieldEnable = true;
    }

    void EndShieldPowerUp()
    {
        shieldCover.SetActive(false);
        // Scale is put back to 1 so the next shield grows from its normal size.
        shieldCover.transform.localScale = new Vector3(1f, 1f, 1f);
        Singleton<PowerUpsManager>.Instance.isShieldEnable = false;
    }

    void StartShockPowerUp()
    {
        shockCover.SetActive(true);
        Singleton<PowerUpsManager>.Instance.isShockEnable = true;
    }

    void EndShockPowerUp()
    {
        shockCover.SetActive(false);
        Singleton<PowerUpsManager>.Instance.isShockEnable = false;
    }

    void StartDoubleXPowerUp()
    {
        Singleton<PowerUpsManager>.Instance.isDoubleXEnable = true;
    }

    void EndDoubleXPowerUp()
    {
        Singleton<PowerUpsManager>.Instance.isDoubleXEnable = false;
    }

    void CountNZombiesKill(int point)
    {
        // point can be 0, for a Type1 killed by shock, and still reaches ScoreManager and the
        // event.
        lastZombieKillPoint = point;
        Singleton<ScoreManager>.Instance.UpdateNoOfZombiesKilled(lastZombieKillPoint);
        if (NoOfKilledZombieUdated != null)
            NoOfKilledZombieUdated();
    }

    void BounceEffect(float bouncyness)
    {
        if (_accelerationControl != null) StopCoroutine(_accelerationControl);
        // The drop equals currentSpeed plus bouncyness, so the car reverses. At speed 0.02 and
        // bouncyness 0.01, speed becomes -0.01 and climbs back by 0.03 / 90, about 0.00033 per
        // frame.
        StartCoroutine(_accelerationControl = AccelerationControl(currentSpeed + bouncyness, 1.5f));
    }

    public void OnLeftMovePressed()
    {
        _moveLeft = true;
    }

    public void OnLeftMoveRealesed()
    {
        _moveLeft = false;
    }

    public void OnRightMovePressed()
    {
        _moveRight = true;
    }

    public void OnRightMoveRealesed()
    {
        _moveRight = false;
    }

    public void OnZombieHitByVehicle(ZombiesType zombie)
    {
        if (Singleton<PowerUpsManager>.Instance.isShieldEnable)
            return;
        UpdateHealth(-zombieHitByVehicleInjury);
        Singleton<CameraController>.Instance.CameraShakeZombieHit();
        if (_accelerationControl != null) StopCoroutine(_accelerationControl);
        // Drops speed by 0.005 and ramps back over 90 frames; at 0.02 it falls to 0.015 and climbs
        // about 0.000056 per frame.
        StartCoroutine(_accelerationControl = AccelerationControl(0.005f, 1.5f));
        Singleton<GamePlayManager>.Instance.VibrateThePhone();
    }

    public void PlayerHitByZombie()
    {
        // The sound plays even under the shield; only the damage and vibration are skipped.
        Singleton<SoundController>.Instance.PlaySFX("ManHitByZombie", vehicle.transform);
        if (Singleton<PowerUpsManager>.Instance.isShieldEnable)
            return;
        UpdateHealth(-zombieHitInjury);
        Singleton<GamePlayManager>.Instance.VibrateThePhone();
    }

    public void VehicleHitToProp(PropsType prop)
    {
        if (Singleton<PowerUpsManager>.Instance.isShieldEnable)
            return;

        // Any other prop type causes no damage or effect here.
        switch (prop)
        {
            case PropsType.TreeObstacle:
                UpdateHealth(-treeObstacleHitInjury);
                Singleton<CameraController>.Instance.CameraShakeObstacleHit();
                BounceEffect(0.01f);
                Singleton<GamePlayManager>.Instance.VibrateThePhone();
                break;
            case PropsType.Wall:
                UpdateHealth(-wallHitInjury);
                Singleton<CameraController>.Instance.CameraShakeObstacleHit();
                BounceEffect(0.01f);
                Singleton<GamePlayManager>.Instance.VibrateThePhone();
                break;
        }
    }
    #endregion Player and Zombies hit VFX and controls

    #region power ups on
    /// <summary>
    /// Only forwards the request during Play; the effect itself is applied in OnPowerUpStart when
    /// PowerUpsManager raises StartPowerUp.
    /// </summary>
    public void OnHealthPowerUpUsed()
    {
        if (Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
            Singleton<PowerUpsManager>.Instance.UsePowerUp(PowerUps.Health);
    }

    public void OnShieldPowerUpUsed()
    {
        if (Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
            Singleton<PowerUpsManager>.Instance.UsePowerUp(PowerUps.Shield);
    }

    public void OnShockPowerUpUsed()
    {
        if (Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
            Singleton<PowerUpsManager>.Instance.UsePowerUp(PowerUps.Shock);
    }

    public void OnDoubleXPowerUpUsed()
    {
        if (Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
            Singleton<PowerUpsManager>.Instance.UsePowerUp(PowerUps.DoubleX);
    }
    #endregion power ups on

    #region new controller for camera based headmovement
    public void ChangeCarSpeedOnHeadMovement(float xValue, float yValue, float zValue)
    {
        // The sign of xValue is replaced by the direction in which the cumulative value moved,
        // which flips it whenever it is nonzero. For example, xValue -2 adds 2 to the sum and, at
        // sensitivity 0.001, adds 0.002 to speed.
        _cummulativeYRotation -= xValue;

        if (_cummulativeYRotation > _lastCummulativeYRotation)
        {
            xValue = Mathf.Abs(xValue);
        }
        else if (_cummulativeYRotation < _lastCummulativeYRotation)
        {
            xValue = -Mathf.Abs(xValue);
        }
        currentSpeed += xValue * speedChangeSensitivity;

        // A positive sum keeps speed in speedAt0..maxSpeed (0.025..0.1), except while
        // AccelerationControl runs, so a slowdown is not clamped back up. A negative sum keeps it
        // in minSpeed..speedAt0, and exactly 0 leaves it unclamped.
        if( _cummulativeYRotation > 0 && !_isAccelerationControlRunning)
        {
            currentSpeed = Mathf.Clamp(currentSpeed, speedAt0, maxSpeed);
        }
        else if (_cummulativeYRotation < 0 )
        {
            currentSpeed = Mathf.Clamp(currentSpeed, minSpeed, speedAt0);
        }

        // Updating _lastSpeed changes the target of later slowdowns; a running AccelerationControl
        // keeps the target it captured at its start.
        _lastSpeed = currentSpeed;
        movement = Vector3.forward * currentSpeed;
        _lastCummulativeYRotation = _cummulativeYRotation;
    }
    #endregion

    #region coroutines
    /// <summary>
    /// Subtracts deacceleration, then adds a fixed increment after each frame until the captured
    /// target is reached. Dividing by timeSpan × 60 counts frames, not seconds. The steps advance
    /// only in Play, so pausing holds speed. If currentSpeed ends up at or above the target,
    /// including after a head-movement boost, the loop exits and speed snaps to the target.
    /// </summary>
    IEnumerator AccelerationControl(float deacceleration, float timeSpan)
    {
        _isAccelerationControlRunning = true;
        _targetSpeed = _lastSpeed;
        currentSpeed -= deacceleration;
        float increment = (_targetSpeed - currentSpeed) / (timeSpan * 60);
        while (currentSpeed < _targetSpeed)
        {
            yield return new WaitForEndOfFrame();
            if (Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
            {
                currentSpeed += increment;
                movement = Vector3.forward * currentSpeed;
            }
        }
        currentSpeed = _targetSpeed;
        movement = Vector3.forward * currentSpeed;
        _isAccelerationControlRunning = false;
    }
#endregion coroutines

    #region Callbacks
    void OnGamePlayStart()
    {
        _canMove = true;
        if (_accelerationControl != null) StopCoroutine(_accelerationControl);
        // Passing currentSpeed − 0.005 leaves speed at 0.005; from 0.02 it then ramps back over
        // 150 frames at 0.0001 per frame.
        StartCoroutine(_accelerationControl = AccelerationControl(currentSpeed - 0.005f, 2.5f));
    }

    void OnGamePlayOver()
    {
        _canMove = false;
    }

    void OnGamePlayReset()
    {
        ResetProperties();
    }

    void OnZombieKilled(ZombiesType type)
    {
        // DoubleX doubles the point for a normal kill.
        int point = Singleton<PowerUpsManager>.Instance.isDoubleXEnable ? 2 : 1;
        CountNZombiesKill(point);
    }
    void OnZombieKilledByShock(ZombiesType type)
    {
        int point = Singleton<PowerUpsManager>.Instance.isDoubleXEnable ? 2 : 1;
        // Shock kills give Type1 nothing and double the points for Type2 and Type3; any other type
        // keeps the base point.
        switch (type)
        {
            case ZombiesType.Type1:
                point *= 0;
                break;
            case ZombiesType.Type2:
                point *= 2;
                break;
            case ZombiesType.Type3:
                point *= 2;
                break;
        }
        CountNZombiesKill(point);
    }

    void OnPowerUpStart(PowerUps type)
    {
        switch (type)
        {
            case PowerUps.Health:
                StartHealthPowerUp();
                break;
            case PowerUps.Shield:
                StartShieldPowerUp();
                break;
            case PowerUps.Shock:
                StartShockPowerUp();
                break;
            case PowerUps.DoubleX:
                StartDoubleXPowerUp();
                break;
        }
    }

    void OnPowerUpEnd(PowerUps type)
    {
        switch (type)
        {
            case PowerUps.Shield:
                EndShieldPowerUp();
                break;
            case PowerUps.Shock:
                EndShockPowerUp();
                break;
            case PowerUps.DoubleX:
                EndDoubleXPowerUp();
                break;
        }
    }

    /// <summary>
    /// Manual mode uses a smaller lerp factor, so it slides more slowly than the tilt modes. A mode
    /// outside these three leaves _smoothTime at its previous value, which starts at 0.
    /// </summary>
    void SetVehicleControlMode()
    {
        myControlMode = Singleton<DataManager>.Instance.vehicleControlMode;
        switch (myControlMode)
        {
            case VehicleControlMode.Accelerometer:
                _smoothTime = 0.05f;
                break;
            case VehicleControlMode.Manual:
                _smoothTime = 0.03f;
                break;
            case VehicleControlMode.Gyroscope:
                _smoothTime = 0.05f;
                break;
        }
    }


    #endregion Callbacks
}
