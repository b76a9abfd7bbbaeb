/*
 * Holds an int per power-up kind in a dictionary that starts empty.
 */
using System.Collections.Generic;

public class PowerUpsData {
	public Dictionary<PowerUps, int> powerUpsDictionary = new Dictionary<PowerUps, int> ();
}
