using UnityEngine;

/// <summary>
/// Saved-game model; the private score fields are reached only through their plain get/set
/// properties.
/// </summary>
public class GameData {

	//First time player presseed play button it's true, In this case we dosen't need to run the Tutorial
	public bool tutorialPlayed;
	public GameSettings settings = new GameSettings ();
	public PowerUpsData powerUpsData = new PowerUpsData ();

	private int highScore;
	private int currentScore;
	private int lastScore;
	private int totalZombiesKilled;

	public int HighScore {
		get { return highScore;}
		set {highScore = value;}
	}

	public int CurrentScore {
		get { return currentScore;}
		set {currentScore = value;}
	}

	public int LastScore {
		get { return lastScore;}
		set {lastScore = value;}
	}

	public int TotalZombiesKilled {
		get { return totalZombiesKilled;}
		set {totalZombiesKilled = value;}
	}
}
