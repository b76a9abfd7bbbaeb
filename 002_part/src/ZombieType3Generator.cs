/*
 * Spawns a Type3 zombie at x -0.5 facing 90 degrees or at x 0.5 facing -90 degrees. It appears
 * 0.25 ahead of this object in z, at a fixed height of -1.97.
 */
using UnityEngine;

public class ZombieType3Generator : MonoBehaviour {
	
	public void GenAtLeftSide(){
		Singleton<ZombiesManager>.Instance.InstantiateZombie(ZombiesType.Type3,new Vector3((-0.5f),-1.97f,transform.position.z+0.25f), Quaternion.Euler(0f,90f,0f));
	}
	
	public void GenAtRightSide(){
		Singleton<ZombiesManager>.Instance.InstantiateZombie(ZombiesType.Type3,new Vector3((0.5f),-1.97f,transform.position.z+0.25f), Quaternion.Euler(0f,-90f,0f));
	}
}
