/*
 * Tells the parent path to move ahead once a Car leaves this trigger.
 */
using UnityEngine;

public class PathEndController : MonoBehaviour {
	public PathController parent;

	void OnTriggerExit(Collider col) {
		if(col.tag.Equals("Car")) {
			parent.MovePathAhead();
		}
	}


}
