/*
 * In Awake, picks five of the first nine children at random without repeats and activates only
 * those. All nine are deactivated first, and numbers is refilled with 0–8. Each draw removes its
 * index, so randomNumbers always holds distinct values. A chosen LGameObject or RGameObject child
 * can also spawn a side zombie through its ZombieType3Control.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomObsManagment : MonoBehaviour
{
	public List<int> numbers = new List<int> ();
	public int[] randomNumbers = new int[5];
	public int thisNumber;
	public int randNo;

	public virtual void RandomObsSetup ()
	{
		// Assumes the object has at least nine children.
		for (int i = 0; i <= 8; i++) {
			this.gameObject.transform.GetChild (i).transform.gameObject.SetActive (false);
		}

		numbers.Clear ();
		for (int i = 0; i <= 8; i++) {
			numbers.Add (i);
		}
	
		for (int i = 0; i < this.randomNumbers.Length; i++) {
			// Range with int bounds excludes the maximum, so nine entries give 0–8. Each RemoveAt
			// shrinks the next draw by one, down to five entries on the last pick.
			thisNumber = Random.Range (0, numbers.Count);
			randomNumbers [i] = numbers [thisNumber];
			numbers.RemoveAt (thisNumber);
		}
		for (int i = 0; i <= 4; i++) {
			this.gameObject.transform.GetChild (randomNumbers [i]).transform.gameObject.SetActive (true);
			if (this.gameObject.transform.GetChild(randomNumbers [i]).transform.gameObject.name == "LGameObject") {
				// Returns 0–2, and only 0 passes. The call also needs this object's z above 70 and
				// tutorial mode off, so it is a one-in-three chance.
				randNo = Random.Range (0, 3);
				if ( this.transform.position.z >70 &&   randNo == 0 && PlayerPrefs.GetInt("istutorialMode") == 0   ) 
					((ZombieType3Control)this.gameObject.transform.GetChild (randomNumbers [i]).transform.gameObject.transform.GetComponent(typeof(ZombieType3Control))).GenAtLeftSide();	
			}
			if (this.gameObject.transform.GetChild(randomNumbers [i]).transform.gameObject.name == "RGameObject") {
				randNo = Random.Range (0, 3);
				if ( this.transform.position.z >70 &&   randNo == 0 && PlayerPrefs.GetInt("istutorialMode") == 0   ) 
					((ZombieType3Control)this.gameObject.transform.GetChild (randomNumbers [i]).transform.gameObject.transform.GetComponent(typeof(ZombieType3Control))).GenAtRightSide();
			}
		}
	}
	
	public virtual void Awake ()
	{
		RandomObsSetup ();
	}
}
