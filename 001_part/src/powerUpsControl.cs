using UnityEngine;

[System.Serializable]
public class powerUpsControl : MonoBehaviour {
	public GameObject car;
	
	// Use this for initialization
	public virtual void Start () {
		car = GameObject.Find("Car");
	}
	
	// Update is called once per frame
	public virtual void Update () {

		// While the stored pause flag is 1 the pickup neither spins nor despawns.
		if(PlayerPrefs.GetInt("isPause") == 1) return;

		this.transform.GetChild(0).transform.Rotate(0, 0, 5);
		// Removed once it is more than 1 unit behind the car along local z.
		if(this.transform.localPosition.z - car.transform.localPosition.z < -1 ) {
			Debug.Log("destroy"); 
			Destroy(this.gameObject);
		}
	}
}
