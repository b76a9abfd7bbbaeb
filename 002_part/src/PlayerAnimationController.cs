/*
 * Drives the player's animator from kick and shoot events and tilts the player sideways when it
 * moves. Each event sets its own animator flag, clears the other two, and starts a coroutine that
 * clears the flag again. Kicks wait 0.3 seconds and then tell PlayerController the kick is over,
 * while shoot clears at the end of the frame. MoveLeft and MoveRight run a coroutine that rolls
 * the object about z along animationCurve and back.
 */
using UnityEngine;
using System.Collections;

public class PlayerAnimationController : Singleton<PlayerAnimationController> 
{
	public AnimationCurve animationCurve;
	Animator _playerAnimator;
	
	void OnEnable()
	{
		EventManager.LeftKick += AnimateLeftKick;
		EventManager.RightKick += AnimateRightKick;
		EventManager.Shoot += AnimateShoot;
	}
	
	void Start () 
	{	
		_playerAnimator = GetComponent<Animator>();
	}
	
	void OnDisable()
	{
		EventManager.LeftKick -= AnimateLeftKick;
		EventManager.RightKick -= AnimateRightKick;
		EventManager.Shoot -= AnimateShoot;
	}
	
	void AnimateLeftKick()
	{
		_playerAnimator.SetBool("isLeftKick",true);
		_playerAnimator.SetBool("isShoot",false);
		_playerAnimator.SetBool("isRightKick",false);
		StartCoroutine(DisableLeftKickAnimation());
	}
	
	void AnimateRightKick()
	{
		_playerAnimator.SetBool("isRightKick",true);
		_playerAnimator.SetBool("isLeftKick",false);
		_playerAnimator.SetBool("isShoot",false);
		StartCoroutine(DisableRightKickAnimation());
	}
	
	void AnimateShoot()
	{
		_playerAnimator.SetBool("isShoot",true);
		_playerAnimator.SetBool("isLeftKick",false);
		_playerAnimator.SetBool("isRightKick",false);
		StartCoroutine(DisableShootAnimation());
	}
	
	public void MoveLeft()
	{
		StartCoroutine(MoveLeftEnumerator());
	}
	
	public void MoveRight()
	{
		StartCoroutine(MoveRightEnumerator());
	}
	
	IEnumerator DisableLeftKickAnimation()
	{
		yield return new WaitForSeconds(0.3f);
		_playerAnimator.SetBool("isLeftKick",false);
		Singleton<PlayerController>.Instance.KickAnimationOver();
	}
	
	IEnumerator DisableRightKickAnimation()
	{
		yield return new WaitForSeconds(0.3f);
		_playerAnimator.SetBool("isRightKick",false);
		Singleton<PlayerController>.Instance.KickAnimationOver();
	}
	
	IEnumerator DisableShootAnimation()
	{
		yield return new WaitForEndOfFrame();
		_playerAnimator.SetBool("isShoot",false);
	}
	
	IEnumerator MoveRightEnumerator()
	{
		float time = 0;
		float zAngle;
		
		// Time rises at five units per second, so the outward tilt lasts about 0.2 seconds, and
		// the curve value is scaled by 5, so a curve value of 1 gives 5 degrees.
		while(time < 1)
		{
			time += Time.deltaTime * 5f;
			zAngle = animationCurve.Evaluate(time);
			transform.eulerAngles = new Vector3(0,0,zAngle * 5f);
			yield return new WaitForEndOfFrame();
		}
		
		// Runs at the same speed in reverse, replaying the curve back toward time 0 so the roll
		// returns.
		while(time > 0)
		{
			time -= Time.deltaTime * 5f;
			zAngle = animationCurve.Evaluate(time);
			transform.eulerAngles = new Vector3(0,0,zAngle * 5f);
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator MoveLeftEnumerator()
	{
		float time = 0;
		float zAngle;
		
		while(time < 1)
		{
			time += Time.deltaTime * 5f;
			// The negated curve value mirrors the right tilt, rolling the other way.
			zAngle = -animationCurve.Evaluate(time);
			transform.localEulerAngles = new Vector3(0,0,zAngle * 5f);
			yield return new WaitForEndOfFrame();
		}
		
		while(time > 0)
		{
			time -= Time.deltaTime * 5f;
			zAngle = -animationCurve.Evaluate(time);
			transform.eulerAngles = new Vector3(0,0,zAngle * 5f);
			yield return new WaitForEndOfFrame();
		}
	}
}
