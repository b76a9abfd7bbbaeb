using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes, ducks and zooms the game camera by offsets added to its local pose. Each offset is taken
/// back by the same amount rather than by restoring a saved pose, because the vehicle moves the
/// camera forward every frame.
/// </summary>
public class CameraController : Singleton<CameraController>
{
    [Header("Zombie hit shake")]
    public float zombieHitShakeDuration = 0.2f;
    public float zombieHitShakeDistance = 0.01f;
    public float zombieHitShakeAngle = 1f;

    [Header("Obstacle hit shake")]
    public float obstacleHitShakeDuration = 0.4f;
    public float obstacleHitShakeDistance = 0.03f;
    public float obstacleHitShakeAngle = 3f;

    IEnumerator _shakeEnumerator;
    Vector3 _shakePositionOffset;
    Vector3 _shakeAngleOffset;

    void OnDisable()
    {
        // Disabling the object stops the coroutine, so its last offset is taken back here.
        StopShake();
    }

    public void CameraShakeZombieHit()
    {
        StartShake(zombieHitShakeDuration, zombieHitShakeDistance, zombieHitShakeAngle);
    }

    public void CameraShakeObstacleHit()
    {
        StartShake(obstacleHitShakeDuration, obstacleHitShakeDistance, obstacleHitShakeAngle);
    }

    /// <summary>
    /// Moves the camera up by amount, or down for a negative amount.
    /// </summary>
    public void DuckCamera(float amount)
    {
        transform.localPosition += Vector3.up * amount;
    }

    /// <summary>
    /// Moves the camera forward along the road by amount, or back for a negative amount.
    /// </summary>
    public void ZoomCamera(float amount)
    {
        transform.localPosition += Vector3.forward * amount;
    }

    /// <summary>
    /// A new shake replaces a running one.
    /// </summary>
    void StartShake(float duration, float distance, float angle)
    {
        StopShake();
        _shakeEnumerator = Shake(duration, distance, angle);
        StartCoroutine(_shakeEnumerator);
    }

    void StopShake()
    {
        if (_shakeEnumerator != null)
        {
            StopCoroutine(_shakeEnumerator);
            _shakeEnumerator = null;
            SetShakeOffset(new Vector3(), new Vector3());
        }
    }

    /// <summary>
    /// Every frame the camera gets a new random offset that fades out over the duration, then the
    /// offset is removed.
    /// </summary>
    IEnumerator Shake(float duration, float distance, float angle)
    {
        float elapsed = 0;
        while (elapsed < duration)
        {
            float strength = 1 - elapsed / duration;
            SetShakeOffset(Random.insideUnitSphere * (distance * strength), Random.insideUnitSphere * (angle * strength));
            elapsed += Time.deltaTime;
            yield return null;
        }
        SetShakeOffset(new Vector3(), new Vector3());
        _shakeEnumerator = null;
    }

    void SetShakeOffset(Vector3 position, Vector3 angles)
    {
        transform.localPosition += position - _shakePositionOffset;
        transform.localEulerAngles += angles - _shakeAngleOffset;
        _shakePositionOffset = position;
        _shakeAngleOffset = angles;
    }
}
