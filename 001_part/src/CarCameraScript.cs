/*
 * Keeps the camera behind the car at a z distance of zDist every LateUpdate and eases its rotation
 * toward the car's side position. Shake pulls the camera closer for a few frames and sets
 * isStopEnvi, while ShakeForZombies jitters position and rotation around a saved origin. Each
 * shake is started by calling its method, which resets intensity and decay. Setting isGameOver to
 * 1 moves the camera in further.
 */
using UnityEngine;

[AddComponentMenu("CarPhys/Scripts/Car Camera Script")]
public class CarCameraScript : MonoBehaviour
{
	public Transform car;
	public float dist;
	public Vector3 originPosition;
	public Quaternion originRotation;
	public float shake_decay;
	public float shake_intensity;
	public Vector3 originPositionforZombies;
	public Quaternion originRotationforZombies;
	public float shake_decayforZombies;
	public float shake_intensityforZombies;
	public float zDist;
	public bool isStopEnvi;
	
	public int isGameOver;
	
	public virtual void Awake()
    {
		zDist = 0.72f;
		isGameOver = 0;
	}
	
	public virtual void LateUpdate()
    {
		if(shake_intensityforZombies > 0)
		{
			// Jitter around the pose saved in ShakeForZombies; 0.008 falling by 0.002 per frame
			// lasts about four frames, and the follow code below rewrites local z afterwards.
			transform.position = originPositionforZombies + Random.insideUnitSphere * shake_intensityforZombies;
			transform.rotation = new Quaternion(
			originRotationforZombies.x + Random.Range(-shake_intensityforZombies,shake_intensityforZombies) * 1,
			originRotationforZombies.y + Random.Range(-shake_intensityforZombies,shake_intensityforZombies) * 1,
			originRotationforZombies.z + Random.Range(-shake_intensityforZombies,shake_intensityforZombies) * 1,
			originRotationforZombies.w + Random.Range(-shake_intensityforZombies,shake_intensityforZombies) * 1);
			shake_intensityforZombies -= shake_decayforZombies;
		}
		
		
		if(shake_intensity > 0)
		{
			isStopEnvi = true;
			// Trace from 0.72: 0.69, 0.66, 0.63, then clamped to 0.65 on the fourth frame.
			if(zDist>0.65f)
				zDist -= 0.03f;
			else
				zDist = 0.65f;
				
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, car.transform.localPosition.z - zDist);
			
			shake_intensity -= shake_decay;
		}
		
		else
		{
			isStopEnvi = false;
			
			
			// Recovery is slow: from 0.65 back to 0.72 takes about 70 frames.
			if(zDist<0.72f)
				zDist += 0.001f;
			else
				zDist = 0.72f;
			
			switch(isGameOver)
			{
				case 0:
					
					transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, car.transform.localPosition.z - zDist);
					// Yaw is 30 times the car's local x, so an x of 0.5 aims 15 degrees; the
					// deltaTime*4 factor eases the turn instead of snapping it.
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(6, car.transform.localPosition.x * 30, 0), Time.deltaTime*4);
					
				
					break;
				
				
				case 1:					// GameOver일때는 거리가 더 가까워진다.
					
					// The else branch above first adds 0.001, so the net approach is 0.011 per
					// frame, down to 0.3 so the camera stays behind the car.
					zDist = Mathf.Max(zDist - 0.012f, 0.3f);
					
					transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, car.transform.localPosition.z - zDist);
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(6, car.transform.localPosition.x * 30, 0), Time.deltaTime*4);
				
					break;
			}
			
		}
	}
	
	public virtual void Shake()
    {
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = .008f;
		shake_decay = 0.002f;
	}
	
	public virtual void ShakeForZombies()
    {
		originPositionforZombies = transform.position;
		originRotationforZombies = transform.rotation;
		shake_intensityforZombies = .008f;
		shake_decayforZombies = 0.002f;
	}
}
