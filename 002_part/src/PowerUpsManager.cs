/*
 * Keeps an object pool and a stored count for each power-up type, and times the Shield, DoubleX
 * and Shock effects. Collecting a power-up adds one to its count, and with auto power-up on it is
 * used at once. Using one subtracts one, raises StartPowerUp, then either raises EndPowerUp right
 * away (Health) or starts a coroutine that raises it once the duration has passed. Each running
 * timer's enumerator is kept in a field: pause stops the coroutine but keeps the field, unpause
 * starts that same enumerator again, and reset stops it and clears the field. Subscriptions in
 * OnEnable are removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUpsManager : Singleton<PowerUpsManager>
{
    public GameObject healthPowerUpPrefab;
    public GameObject shieldPowerUpPrefab;
    public GameObject doubleXPowerUpPrefab;
    public GameObject shockPowerUpPrefab;

    /// <summary>
    /// Within this class these flags are only ever cleared, in OnGamePlayReset.
    /// </summary>
    public bool isShieldEnable;
    public bool isShockEnable;
    public bool isDoubleXEnable;

    PoolManager _healthPowerUpPool;
    PoolManager _shieldPowerUpPool;
    PoolManager _doubleXPowerUpPool;
    PoolManager _shockPowerUpPool;

    /// <summary>
    /// Every power-up delegate receives the type it concerns, so one handler can serve all four
    /// kinds.
    /// </summary>
    public delegate void PowerUpEvents(PowerUps type);
    public static PowerUpEvents OnPowerUpCounterUpdated;
    public static PowerUpEvents StartPowerUp;
    public static PowerUpEvents EndPowerUp;

    public Dictionary<PowerUps, int> powerUpsDictionary;

    IEnumerator shieldPowerEnumerator;
    IEnumerator doubleXPowerEnumerator;
    IEnumerator shockPowerEnumerator;

    public float shieldTime = 10f;
    public float doubleXTime = 10f;
    public float shockTime = 2f;

    void OnEnable()
    {
        GamePlayManager.GamePlayReset += OnGamePlayReset;
        GameManager.GamePause += OnGamePause;
        GameManager.GameUnPause += OnGameUnPause;
    }

    // Use this for initialization
    void Start()
    {
        MakePoolOfPowerUps();
        // When the saved dictionary has entries, the field points to that same object, so every
        // count change here also changes DataManager's gameData.
        powerUpsDictionary = Singleton<DataManager>.Instance.gameData.powerUpsData.powerUpsDictionary;
        // An empty saved dictionary is replaced by a new local one holding all four types at 0;
        // that new dictionary is not linked back to DataManager.
        if(powerUpsDictionary.Count == 0)
        {
            powerUpsDictionary = new Dictionary<PowerUps, int>();
            powerUpsDictionary.Add(PowerUps.DoubleX, 0);
            powerUpsDictionary.Add(PowerUps.Health, 0);
            powerUpsDictionary.Add(PowerUps.Shield, 0);
            powerUpsDictionary.Add(PowerUps.Shock, 0);
        }
    }

    void OnDisable()
    {
        GamePlayManager.GamePlayReset -= OnGamePlayReset;
        GameManager.GamePause -= OnGamePause;
        GameManager.GameUnPause -= OnGameUnPause;
    }

    void MakePoolOfPowerUps()
    {
        // Each pool is created with an initial size of 1.
        _healthPowerUpPool = new PoolManager(healthPowerUpPrefab, 1, true);
        _shieldPowerUpPool = new PoolManager(shieldPowerUpPrefab, 1, true);
        _doubleXPowerUpPool = new PoolManager(doubleXPowerUpPrefab, 1, true);
        _shockPowerUpPool = new PoolManager(shockPowerUpPrefab, 1, true);
    }

    /// <summary>
    /// Returns null for any type without a case below; InstantiatePowerUp checks for that null.
    /// </summary>
    GameObject GetPowerUpFromPool(PowerUps type)
    {
        GameObject go = null;
        switch (type)
        {
            case PowerUps.Health:
                go = _healthPowerUpPool.GetPooledGameObject();
                break;
            case PowerUps.Shield:
                go = _shieldPowerUpPool.GetPooledGameObject();
                break;
            case PowerUps.Shock:
                go = _shockPowerUpPool.GetPooledGameObject();
                break;
            case PowerUps.DoubleX:
                go = _doubleXPowerUpPool.GetPooledGameObject();
                break;
        }
        return go;
    }

    void UpdatePowerUpCounter(PowerUps type, int count)
    {
        // The key must exist, or the indexer throws KeyNotFoundException; the four default keys
        // cover every type handled here.
        powerUpsDictionary[type] += count;
        if (OnPowerUpCounterUpdated != null)
        {
            OnPowerUpCounterUpdated(type);
        }
    }

    public GameObject InstantiatePowerUp(PowerUps type, Vector3 position, Quaternion rotation)
    {
        GameObject go = GetPowerUpFromPool(type);
        if (go != null)
        {
            // The position is applied as localPosition, so it is relative to the pooled object's
            // parent if it has one.
            go.transform.localPosition = position;
            go.transform.rotation = rotation;
            go.SetActive(true);
        }
        return go;
    }

    /// <summary>
    /// The object must go back to the pool of the same type it came from.
    /// </summary>
    public void DisposePowerUp(PowerUps type, GameObject powerUp)
    {
        switch (type)
        {
            case PowerUps.Health:
                _healthPowerUpPool.DisposePooledGameObject(powerUp);
                break;
            case PowerUps.Shield:
                _shieldPowerUpPool.DisposePooledGameObject(powerUp);
                break;
            case PowerUps.Shock:
                _shockPowerUpPool.DisposePooledGameObject(powerUp);
                break;
            case PowerUps.DoubleX:
                _doubleXPowerUpPool.DisposePooledGameObject(powerUp);
                break;
        }
    }

    public int GetCounterOfPowerUp(PowerUps type)
    {
        return powerUpsDictionary[type];
    }

    public void PowerUpCollected(PowerUps type)
    {
        UpdatePowerUpCounter(type, 1);
        // With auto power-up on, the count goes up by 1 and then straight down by 1, so a
        // collected power-up leaves the stored count unchanged.
        if (Singleton<GamePlayManager>.Instance.isAutoPowerUp)
        {
            UsePowerUp(type);
        }
    }

    public void UsePowerUp(PowerUps type)
    {
        UpdatePowerUpCounter(type, -1);
        if (StartPowerUp != null)
        {
            StartPowerUp(type);
        }

        switch (type)
        {
            case PowerUps.Health:
                // Health has no duration, so it ends in the same call that starts it.
                EndPowerUp(type);
                break;
            case PowerUps.Shield:
                // The enumerator is kept in a field so pause can stop it and unpause can resume
                // the same one with its progress kept. A timer still running is stopped first, so
                // using the power-up again restarts its time.
                if (shieldPowerEnumerator != null)
                {
                    StopCoroutine(shieldPowerEnumerator);
                }
                shieldPowerEnumerator = ControlShieldPowerUp();
                StartCoroutine(shieldPowerEnumerator);
                break;
            case PowerUps.Shock:
                // The Shock and DoubleX timers follow the same stop-then-restart pattern as the
                // shield.
                if (shockPowerEnumerator != null)
                {
                    StopCoroutine(shockPowerEnumerator);
                }
                shockPowerEnumerator = ControlShockPowerUp();
                StartCoroutine(shockPowerEnumerator);
                break;
            case PowerUps.DoubleX:
                if (doubleXPowerEnumerator != null)
                {
                    StopCoroutine(doubleXPowerEnumerator);
                }
                doubleXPowerEnumerator = ControlDoubleXPowerUp();
                StartCoroutine(doubleXPowerEnumerator);
                break;
        }
    }

    IEnumerator ControlShieldPowerUp()
    {
        float i = 0;
        // Progress i runs from 0 to 1, adding unscaledDeltaTime / shieldTime each frame. With
        // shieldTime 10 at 60 fps that is about 0.00167 a frame, so about 600 frames. Unscaled
        // time means Time.timeScale does not change the duration.
        while (i < 1)
        {
            i += Time.unscaledDeltaTime / shieldTime;
            yield return null;
        }
        if (EndPowerUp != null)
        {
            EndPowerUp(PowerUps.Shield);
        }
        // Clearing the field marks the timer as finished, so later pause, unpause or reset calls
        // skip it.
        shieldPowerEnumerator = null;
    }

    IEnumerator ControlDoubleXPowerUp()
    {
        float i = 0;
        while (i < 1)
        {
            i += Time.unscaledDeltaTime / doubleXTime;
            yield return null;
        }
        if (EndPowerUp != null)
        {
            EndPowerUp(PowerUps.DoubleX);
        }
        doubleXPowerEnumerator = null;
    }

    IEnumerator ControlShockPowerUp()
    {
        float i = 0;
        while (i < 1)
        {
            i += Time.unscaledDeltaTime / shockTime;
            yield return null;
        }
        if (EndPowerUp != null)
        {
            EndPowerUp(PowerUps.Shock);
        }
        shockPowerEnumerator = null;
    }

    #region Game Events

    /// <summary>
    /// Reset stops the timers and also clears their fields, so a later unpause has nothing to
    /// restart and no EndPowerUp is raised for them.
    /// </summary>
    void OnGamePlayReset()
    {
        if (shieldPowerEnumerator != null)
        {
            StopCoroutine(shieldPowerEnumerator);
            shieldPowerEnumerator = null;
        }

        if (doubleXPowerEnumerator != null)
        {
            StopCoroutine(doubleXPowerEnumerator);
            doubleXPowerEnumerator = null;
        }

        if (shockPowerEnumerator != null)
        {
            StopCoroutine(shockPowerEnumerator);
            shockPowerEnumerator = null;
        }

        isShieldEnable = false;
        isShockEnable = false;
        isDoubleXEnable = false;
    }

    /// <summary>
    /// The fields are kept on purpose, so OnGameUnPause can go on with the same enumerators.
    /// </summary>
    void OnGamePause()
    {
        if(shieldPowerEnumerator != null)
        {
            StopCoroutine(shieldPowerEnumerator);
        }

        if (doubleXPowerEnumerator != null)
        {
            StopCoroutine(doubleXPowerEnumerator);
        }

        if (shockPowerEnumerator != null)
        {
            StopCoroutine(shockPowerEnumerator);
        }
    }

    /// <summary>
    /// Starting an enumerator that was stopped earlier continues it from its last yield, with its
    /// progress value kept.
    /// </summary>
    void OnGameUnPause()
    {
        if (shieldPowerEnumerator != null)
        {
            StartCoroutine(shieldPowerEnumerator);
        }

        if (doubleXPowerEnumerator != null)
        {
            print(StartCoroutine(doubleXPowerEnumerator));
            print(doubleXPowerEnumerator);
        }

        if (shockPowerEnumerator != null)
        {
            StartCoroutine(shockPowerEnumerator);
        }
    }
    #endregion
}
