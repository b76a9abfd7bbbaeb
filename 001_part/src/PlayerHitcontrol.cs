/*
 * In Awake, pauses or unpauses all audio from the isSound preference. On trigger contact with
 * objects tagged RHS, LHS or stick, it plays a hit sound when sound is on and spawns a brief blood
 * effect.
 */
using UnityEngine;

public class PlayerHitcontrol : MonoBehaviour {	
	public AudioClip hitByZombie;	
	public GameObject playerBlood, temp;	
	public GameObject car;	
	public float zerk;



    public virtual void Awake()
    {
        // Any value other than 1 pauses audio, including an unset key, which reads as 0.
        if (PlayerPrefs.GetInt("isSound") == 1) {
			AudioListener.pause = false;
		}
		else{
			AudioListener.pause = true;
		}
    }

	
	public virtual void OnTriggerEnter ( Collider coll   ){
		if (coll.gameObject.tag == "RHS" || coll.gameObject.tag == "LHS"||coll.gameObject.tag == "stick") {
			if (PlayerPrefs.GetInt("isSound") == 1) {
				audio.PlayOneShot (hitByZombie, 0.2f);				
			}
			// The blood spawns 0.09 above and 0.01 lower in z, is parented so it follows this
			// object, and is destroyed after 0.3 s.
			temp = (GameObject)Instantiate (playerBlood, new Vector3 (transform.position.x, transform.position.y + 0.09f, transform.position.z - 0.01f), Quaternion.identity);
			Destroy (temp, 0.3f);
			temp.transform.parent = this.gameObject.transform;						
		}
	}
}
