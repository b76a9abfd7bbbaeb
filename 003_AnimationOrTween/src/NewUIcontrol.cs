/*
 * Shows saved counts on NGUI labels and runs the in-game shop, with all state kept in PlayerPrefs.
 * Start fills the health, shield, shock and 2x counters from stored integers. Each purchase method
 * follows the same order: take 20 from "totalCoins", refresh its coin label, add 20 to one stock
 * key, then refresh that stock label. The methods are private and take no arguments, so whatever
 * invokes them reaches them by name. Each one reads the value back after every write, so its
 * labels always show the stored value.
 */
using UnityEngine;

public class NewUIcontrol : MonoBehaviour {
	
	int i;
	int textTimer;
	public GameObject gameOverPanel;
	public GameObject pausePanel;
	
	public GameObject shieldPowerUps;
	public GameObject xPowerUps;
	
	int index;
	bool shielPWdPosFixed;
	bool xPWPosFixed;
	
	/// <summary>
	/// Coin and stock labels come in pairs, one pair per purchase method; each referenced object
	/// must carry a UILabel for GetComponent to find.
	/// </summary>
	public GameObject 	gun1TotalCoin;
	public GameObject 	gun2TotalCoin;
	public GameObject 	gun3TotalCoin;
	public GameObject 	gun4TotalCoin;
	
	public GameObject 	gun1Bullet;
	public GameObject 	gun2Bullet;
	public GameObject 	gun3Bullet;
	public GameObject 	gun4Bullet;
	
	public GameObject 	panelGun1;
	public GameObject 	panelGun2;
	public GameObject 	panelGun3;
	public GameObject 	panelGun4;
	
	public GameObject 	panelShock;
	public GameObject 	panelShield;
	public GameObject 	panelHealth;
	
	public GameObject 	shieldTotalCoin;
	public GameObject 	shockTotalCoin;
	public GameObject 	HealthTotalCoin;
	
	public GameObject 	shieldTotal;
	public GameObject 	shockTotal;
	public GameObject   healthTotal;
	public GameObject 	totalCoin;
	public GameObject 	car;
	public GameObject   gamePlayObj;
	
	public UISprite    		healthBarSprite;
	public UILabel 		healthCounttext;
	public UILabel 		shockCounttext;
	public UILabel 		shieldCounttext;
	public UILabel         starCounttext;
	public UILabel         distText;
	public UILabel 		recordText;
	public UILabel 	xcountText;
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a key never written, so on a first run every counter shows
	/// "+0".
	/// </summary>
	void Start () {
		textTimer = 70;
		healthCounttext.text = "+"+	PlayerPrefs.GetInt("totalHealth");
		shieldCounttext.text = "+"+	PlayerPrefs.GetInt("totalShield");
		shockCounttext.text = "+"+	PlayerPrefs.GetInt("totalShock");
		xcountText.text = "+" + PlayerPrefs.GetInt("2x");
		
		index=1;
	}
	
	// Update is called once per frame
	void Update () {
		if(!gamePlayObj.activeSelf){
		}
	}



	
	 /// <summary>
	 /// Trades 20 coins for 20 bullets. Example: 100 coins and 5 bullets become 80 and 25. The
	 /// subtraction is unconditional, so a total of 10 becomes -10.
	 /// </summary>
	 void Gun1Ammo(){
		
		PlayerPrefs.SetInt ("totalCoins" , (PlayerPrefs.GetInt ("totalCoins") - 20));
		// The label is set only after SetInt, so it shows the updated total.
		gun1TotalCoin.transform.GetComponent<UILabel> ().text = "Total Coins: "+PlayerPrefs.GetInt ("totalCoins");
		PlayerPrefs.SetInt ("gun1Bullet" , (PlayerPrefs.GetInt ("gun1Bullet") + 20));
		gun1Bullet.transform.GetComponent<UILabel> ().text = ""+PlayerPrefs.GetInt ("gun1Bullet");
	}

	 /// <summary>
	 /// Same exchange as Gun1Ammo, using the "gun2Bullet" key and the gun-2 labels.
	 /// </summary>
	 void Gun2Ammo(){
		
		PlayerPrefs.SetInt ("totalCoins" , (PlayerPrefs.GetInt ("totalCoins") - 20));
		gun2TotalCoin.transform.GetComponent<UILabel> ().text = "Total Coins: "+PlayerPrefs.GetInt ("totalCoins");
		PlayerPrefs.SetInt ("gun2Bullet" , (PlayerPrefs.GetInt ("gun2Bullet") + 20));
		gun2Bullet.transform.GetComponent<UILabel> ().text = ""+PlayerPrefs.GetInt ("gun2Bullet");
	}

	/// <summary>
	/// Same exchange as Gun1Ammo, using the "gun3Bullet" key and the gun-3 labels.
	/// </summary>
	void Gun3Ammo(){
		
		PlayerPrefs.SetInt ("totalCoins" , (PlayerPrefs.GetInt ("totalCoins") - 20));
		gun3TotalCoin.transform.GetComponent<UILabel> ().text = "Total Coins: "+PlayerPrefs.GetInt ("totalCoins");
		PlayerPrefs.SetInt ("gun3Bullet" , (PlayerPrefs.GetInt ("gun3Bullet") + 20));
		gun3Bullet.transform.GetComponent<UILabel> ().text = ""+PlayerPrefs.GetInt ("gun3Bullet");
	}	
	
	/// <summary>
	/// Same exchange as Gun1Ammo, using the "gun4Bullet" key and the gun-4 labels.
	/// </summary>
	void Gun4Ammo(){
		
		PlayerPrefs.SetInt ("totalCoins" , (PlayerPrefs.GetInt ("totalCoins") - 20));
		gun4TotalCoin.transform.GetComponent<UILabel> ().text = "Total Coins: "+PlayerPrefs.GetInt ("totalCoins");
		PlayerPrefs.SetInt ("gun4Bullet" , (PlayerPrefs.GetInt ("gun4Bullet") + 20));
		gun4Bullet.transform.GetComponent<UILabel> ().text = ""+PlayerPrefs.GetInt ("gun4Bullet");
	}
//PLAYER POWERUPS
	void shockAmmo(){
		
		// Shock purchase: 20 coins for 20 "totalShock", which is the key Start shows on
		// shockCounttext.
		PlayerPrefs.SetInt ("totalCoins" , (PlayerPrefs.GetInt ("totalCoins") - 20));
		shockTotalCoin.transform.GetComponent<UILabel> ().text = "Total Coins: "+PlayerPrefs.GetInt ("totalCoins");
		PlayerPrefs.SetInt ("totalShock" , (PlayerPrefs.GetInt ("totalShock") + 20));
		shockTotal.transform.GetComponent<UILabel> ().text = ""+PlayerPrefs.GetInt ("totalShock");
	}

		/// <summary>
		/// Shield purchase: 20 coins for 20 "totalShield", the key behind shieldCounttext.
		/// </summary>
		void shieldAmmo(){
		
		PlayerPrefs.SetInt ("totalCoins" , (PlayerPrefs.GetInt ("totalCoins") - 20));
		shieldTotalCoin.transform.GetComponent<UILabel> ().text = "Total Coins: "+PlayerPrefs.GetInt ("totalCoins");
		PlayerPrefs.SetInt ("totalShield" , (PlayerPrefs.GetInt ("totalShield") + 20));
		shieldTotal.transform.GetComponent<UILabel> ().text = ""+PlayerPrefs.GetInt ("totalShield");
	}
	
	/// <summary>
	/// Health purchase: 20 coins for 20 "totalHealth", the key behind healthCounttext.
	/// </summary>
	void healthAmmo(){
		
		PlayerPrefs.SetInt ("totalCoins" , (PlayerPrefs.GetInt ("totalCoins") - 20));
		HealthTotalCoin.transform.GetComponent<UILabel> ().text = "Total Coins: "+PlayerPrefs.GetInt ("totalCoins");
		PlayerPrefs.SetInt ("totalHealth" , (PlayerPrefs.GetInt ("totalHealth") + 20));
		healthTotal.transform.GetComponent<UILabel> ().text = ""+PlayerPrefs.GetInt ("totalHealth");
	}
	
}
