// Scene "GamePlay": stand-ins for animation clips; no game logic. GamePlayKickClip stands in for the
// player's kick clips swinging a leg, GamePlayFightClip for a climbed zombie's fight clips swinging
// its hands, GamePlayStoryClip for the intro clip's animation events.
using System.Collections;
using UnityEngine;

namespace Start.Scenes
{
	/// <summary>The kick clips: while the Animator's isLeftKick or isRightKick is set, that leg's
	/// collider is on (the clip swings the leg into a zombie on that side's climb anchor).</summary>
	public class GamePlayKickClip : MonoBehaviour
	{
		public Animator animator;
		public Collider leftLeg, rightLeg;

		void Update()
		{
			leftLeg.enabled = animator.GetBool("isLeftKick");
			rightLeg.enabled = animator.GetBool("isRightKick");
		}
	}

	/// <summary>The fight clips: while the zombie's Animator has isZombie2Fight or isZombie3Fight set,
	/// its hands (or stick) swing at the player once a second, touching for the first half.</summary>
	public class GamePlayFightClip : MonoBehaviour
	{
		public Animator animator;
		public Collider[] hands;
		float _time;

		void Update()
		{
			bool fight = animator.GetBool("isZombie2Fight") || animator.GetBool("isZombie3Fight");
			_time = fight ? _time + Time.deltaTime : 0;
			foreach (Collider hand in hands)
			{
				hand.enabled = fight && _time % 1 < 0.5f;
			}
		}
	}

	/// <summary>The intro clip on the StoryScript object: its events call secondPart at 2 s and
	/// finishAnimation at its end, 6 s. StoryScript turns its object off at 4 s, which stops the clip
	/// before that last event, as in Unity.</summary>
	public class GamePlayStoryClip : MonoBehaviour
	{
		public float secondPartAt = 2, length = 6;

		IEnumerator Start()
		{
			yield return new WaitForSeconds(secondPartAt);
			SendMessage("secondPart");
			yield return new WaitForSeconds(length - secondPartAt);
			SendMessage("finishAnimation");
		}
	}
}
