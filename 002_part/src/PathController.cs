/*
 * Places random obstacles on two child slots, indexes 2 and 3, when gameplay starts and again each
 * time the segment is shifted ahead.
 */
using UnityEngine;

public class PathController : MonoBehaviour 
{
	void OnEnable()
	{
		GamePlayManager.GamePlayStart += OnGamePlayStart;
	}
	
	void Start()
	{
	}
	
	void OnDisable()
	{
		GamePlayManager.GamePlayStart -= OnGamePlayStart;
	}
	
	void GenerateObstacle()
	{
		transform.GetChild(2).GetComponent<ObstacleManager>().RandomObsSetup();
		transform.GetChild(3).GetComponent<ObstacleManager>().RandomObsSetup();
	}
	
	public void MovePathAhead()
	{
		// The offset is added, so repeated calls keep stepping the segment forward.
		transform.localPosition += Singleton<EnvironmentController>.Instance.envOffset;
		GenerateObstacle();
	}

	private void OnGamePlayStart()
	{
		GenerateObstacle();
	}
	
}
