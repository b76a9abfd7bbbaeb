/*
 * Locates the object named Car and keeps this object at x 0, y 36, and z equal to the car's local
 * z plus 29.
 */
using UnityEngine;

public class SkyPanelScript : MonoBehaviour {

    public GameObject car;
    public virtual void Awake()
    {
        // Replaces any car set in the inspector. The lookup fails if no object named Car exists.
        car = GameObject.Find("Car");
        transform.localPosition = new Vector3(0, 36, car.transform.localPosition.z + 29);
		
    }

    public virtual void Update()
    {
        transform.localPosition = new Vector3(0, 36, car.transform.localPosition.z + 29);
    }
}
