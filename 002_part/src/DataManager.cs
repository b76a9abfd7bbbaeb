/*
 * Keeps the single GameData object as JSON in PlayerPrefs under one key. Awake loads it and falls
 * back to a fresh GameData when the key is missing, the string is empty or deserializing throws.
 * Save first copies power-ups, high score and kill count from their managers, then writes. Saving
 * happens on GamePlayReset and whenever the app pauses.
 */
using UnityEngine;
using Newtonsoft.Json;

public class DataManager : Singleton<DataManager> {
	public GameData gameData;
	string playerPrefKey = "gameData";
	VehicleControlMode _vehicleControlMode;

	/// <summary>
	/// Reads and writes the stored settings directly. Setting it raises VehicleControlModeChanged
	/// when any handler is subscribed.
	/// </summary>
	public VehicleControlMode vehicleControlMode {
		get {
			return gameData.settings.controlMode;
		}
		set  {
			gameData.settings.controlMode = value;

			if(EventManager.VehicleControlModeChanged != null) {
				EventManager.VehicleControlModeChanged();
			}
		}
	}

	void Awake () {
		Load();
	}

    void OnEnable() {
        GamePlayManager.GamePlayReset += Save;
    }

    void OnDisable() {
        GamePlayManager.GamePlayReset -= Save;
    }

	void OnApplicationPause(bool isPause) {
		if(isPause)
			Save();
	}
	
	public void Save() {
		UpdateData();
		string dataToSave = JsonConvert.SerializeObject(gameData);
		PlayerPrefs.SetString(playerPrefKey, dataToSave);
	}

	void Load() {
		if(PlayerPrefs.HasKey(playerPrefKey)) {
			string data = PlayerPrefs.GetString(playerPrefKey);
			if(string.IsNullOrEmpty(data)) {
				gameData = new GameData();
				return;
			}
			try {
				gameData = JsonConvert.DeserializeObject<GameData>(data);
			}
			catch  {
				gameData = new GameData();
			}
		}
		else {
			gameData = new GameData();
		}
	}

	void UpdateData() {
		gameData.powerUpsData.powerUpsDictionary = Singleton<PowerUpsManager>.Instance.powerUpsDictionary;
		gameData.HighScore = Singleton<ScoreManager>.Instance.HighestDistance;
		gameData.TotalZombiesKilled = Singleton<ScoreManager>.Instance.NoOfZombiesKilled;
	}
}
