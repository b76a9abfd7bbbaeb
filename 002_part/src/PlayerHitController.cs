/*
 * Shows blood for 0.2 s when a zombie's hand or stick touches the player, reports the hit, and
 * shifts the player toward the zombie's side.
 */
using UnityEngine;

public class PlayerHitController : MonoBehaviour {

    public GameObject playerBlood;
	
    void OnTriggerEnter(Collider coll){
		if(coll.gameObject.tag.Equals("RightHand") || coll.gameObject.tag.Equals("LeftHand") || coll.gameObject.tag.Equals("Stick")){
			ShowBlood();
			Singleton<VehicleController>.Instance.PlayerHitByZombie();
			if(coll.gameObject.GetComponentInParent<ZombieController>().isClimbedLeft){
				Singleton<PlayerAnimationController>.Instance.MoveLeft();
			}else if(coll.gameObject.GetComponentInParent<ZombieController>().isClimbedRight){
				Singleton<PlayerAnimationController>.Instance.MoveRight();
			}
		}
    }

    void ShowBlood(){
        playerBlood.SetActive(true);
        // Cancelling first restarts the timer, so rapid hits keep the blood on until 0.2 s after
        // the last one.
        CancelInvoke("HideBlood");
        Invoke("HideBlood", 0.2f);
    }

    void HideBlood(){
        playerBlood.SetActive(false);
    }
}
