/*
 * Pulls a climbing zombie toward a fixed climb point. A lerpPosition of 1 targets the scene object
 * named Left1, 2 targets Right1, and any other value leaves the zombie where it is. Each frame in
 * the Play state adds 0.08 to a timer. By tag, it picks an offset from that point that changes as
 * the timer passes 0.6, 0.8 and 1, then slerps the local position toward it using the timer as the
 * fraction. Re-enabling resets the timer so the climb starts over.
 */
using UnityEngine;

public class ZombieLerp : MonoBehaviour {
	public int lerpPosition;
	/// <summary>
	/// Advances per frame rather than per second, so climb speed follows the frame rate. At 0.08
	/// per frame it passes 0.6 on the 8th frame and 1 around the 13th.
	/// </summary>
	float _timer;
	GameObject _leftPosition;
	GameObject _rightPosition;
	
	void OnEnable(){
		_timer = 0f;
	}
	
	void Start () {
		// Found by name once in Start, so the Left1 and Right1 objects must already be in the
		// scene when this component starts.
		_leftPosition =  GameObject.Find("Left1");
		_rightPosition = GameObject.Find("Right1");
	}
	
	
	void Update () {
		if(Singleton<GameManager>.Instance.gameState.Equals(GameState.Play)) {
			switch(lerpPosition) {
			case 1:LeftPosLerp();
				break;
			case 2:RightPosLerp();
				break;
			}
		}
	}
	
	void OnDisable() {

	}

	
	void LeftPosLerp() {
		// Slerp clamps its fraction to 1, so once the timer passes 1, each frame lands directly on
		// the final target.
		_timer = _timer + 0.08f;
		switch(gameObject.tag) {
		// Zombie3 starts 0.18 above the point, drops to 0.14 and then 0.05, and settles 0.03 along
		// x and 0.035 above it.
		case "Zombie3": if(_timer > 1f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_leftPosition.transform.position.x+0.03f,_leftPosition.transform.position.y+0.035f,_leftPosition.transform.position.z),_timer);
			}
			else if(_timer > 0.8f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_leftPosition.transform.position.x+0.02f,_leftPosition.transform.position.y+0.05f,_leftPosition.transform.position.z),_timer);
			}	
			else if(_timer > 0.6f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_leftPosition.transform.position.x+0.01f,_leftPosition.transform.position.y+0.14f,_leftPosition.transform.position.z),_timer);
			}			
			else {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_leftPosition.transform.position.x,_leftPosition.transform.position.y+0.18f,_leftPosition.transform.position.z),_timer);
			}
			break;
		// Zombie2 starts 0.05 lower in x and 0.06 above the point and ends exactly on it. Any
		// other tag is not moved.
		case "Zombie2": if(_timer > 1f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_leftPosition.transform.position.x,_leftPosition.transform.position.y,_leftPosition.transform.position.z),_timer);
			}
			else if(_timer > 0.8f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_leftPosition.transform.position.x-0.01f,_leftPosition.transform.position.y+0.01f,_leftPosition.transform.position.z),_timer);
			}	
			else if(_timer > 0.6f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_leftPosition.transform.position.x-0.04f,_leftPosition.transform.position.y+0.04f,_leftPosition.transform.position.z),_timer);
			}	
			else {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_leftPosition.transform.position.x-0.05f,_leftPosition.transform.position.y+0.06f,_leftPosition.transform.position.z),_timer);
			}
			break;
		}
	}
	
	/// <summary>
	/// Mirrors LeftPosLerp with the same timer steps and heights but x offsets of opposite sign, so
	/// the left and right climbs stay symmetric.
	/// </summary>
	void RightPosLerp() {
		_timer = _timer + 0.08f;
		switch(gameObject.tag) {
		case "Zombie3": if(_timer > 1f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_rightPosition.transform.position.x-0.03f,_rightPosition.transform.position.y+0.035f,_rightPosition.transform.position.z),_timer);
			}
			else if(_timer > 0.8f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_rightPosition.transform.position.x-0.02f,_rightPosition.transform.position.y+0.05f,_rightPosition.transform.position.z),_timer);
			}	
			else if(_timer > 0.6f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_rightPosition.transform.position.x-0.01f,_rightPosition.transform.position.y+0.14f,_rightPosition.transform.position.z),_timer);
			}
			else {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_rightPosition.transform.position.x,_rightPosition.transform.position.y+0.18f,_rightPosition.transform.position.z),_timer);
			}
			break;
		case "Zombie2": if(_timer > 1f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_rightPosition.transform.position.x,_rightPosition.transform.position.y,_rightPosition.transform.position.z),_timer);
			}
			else if(_timer > 0.8f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_rightPosition.transform.position.x+0.01f,_rightPosition.transform.position.y+0.01f,_rightPosition.transform.position.z),_timer);
			}	
			else if(_timer > 0.6f) {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_rightPosition.transform.position.x+0.04f,_rightPosition.transform.position.y+0.04f,_rightPosition.transform.position.z),_timer);
			}	
			else {
				transform.localPosition = Vector3.Slerp(transform.localPosition,new Vector3(_rightPosition.transform.position.x+0.05f,_rightPosition.transform.position.y+0.06f,_rightPosition.transform.position.z),_timer);
			}
			break;
		}
	}
}
