// Scene "Main": stand-ins for what the scene's animation clips would do; no game logic. MainKickClip
// stands in for the player's kick clip swinging a leg, MainZombieFightClip for a climbed zombie's
// fight clip swinging its hands.
using System;
using UnityEngine;

namespace Start.Scenes
{
	/// <summary>The kick clip: a kick (EventManager.LeftKick or RightKick, what sets the Animator's
	/// kick bool) swings the leg, which strikes the climb anchor, where a climbed zombie sits, for two
	/// frames as the kick ends (EventManager.KickAnimationOver).</summary>
	public class MainKickClip : MonoBehaviour
	{
		public bool left;
		public Transform target;
		bool _kicking;
		int _strike;
		Vector3 _rest;

		void OnEnable()
		{
			if (left)
			{
				EventManager.LeftKick += Kick;
			}
			else
			{
				EventManager.RightKick += Kick;
			}
			EventManager.KickAnimationOver += Strike;
		}

		void OnDisable()
		{
			EventManager.LeftKick -= Kick;
			EventManager.RightKick -= Kick;
			EventManager.KickAnimationOver -= Strike;
		}

		void Kick()
		{
			_kicking = true;
		}

		void Strike()
		{
			if (_kicking)
			{
				_kicking = false;
				_rest = transform.localPosition;
				transform.position = target.position;
				_strike = 2;
			}
		}

		void Update()
		{
			if (_strike > 0 && --_strike == 0)
			{
				transform.localPosition = _rest;
			}
		}
	}

	/// <summary>The fight clip: while the zombie climbs on the car (its ZombieLerp runs) and its
	/// Animator plays, a hand hits the player once a second.</summary>
	public class MainZombieFightClip : MonoBehaviour
	{
		public Transform leftHand, rightHand;
		public float interval = 1f;
		static readonly Type Lerp = Type.GetType("ZombieLerp, 002_part");
		float _time;
		Transform _hand;
		Vector3 _rest;

		void Update()
		{
			if (_hand != null)
			{
				_hand.localPosition = _rest;
				_hand.GetComponent<Collider>().enabled = false;
				_hand = null;
			}
			Behaviour lerp = GetComponent(Lerp) as Behaviour;
			Animator animator = GetComponent<Animator>();
			if (lerp == null || !lerp.enabled || !animator.enabled || !Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
			{
				_time = 0;
				return;
			}
			_time += Time.deltaTime;
			if (_time >= interval)
			{
				_time = 0;
				_hand = transform.position.x < Singleton<PlayerController>.Instance.transform.position.x ? rightHand : leftHand;
				_rest = _hand.localPosition;
				_hand.position = Singleton<PlayerController>.Instance.transform.position;
				_hand.GetComponent<Collider>().enabled = true;
			}
		}
	}
}
