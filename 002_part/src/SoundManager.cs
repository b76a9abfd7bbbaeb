/*
 * Names every sound by a string constant used as a key for SoundController calls; on Start it
 * mutes all sound when the saved sound setting is Off, then starts the menu music.
 */
using UnityEngine;

public class SoundManager : SoundController
{
    public const string ButtonClick = "ButtonClick";
    public const string CarCrash = "CarCrash";
    public const string EnterGame = "EnterGame";
    public const string ForthAK47Gunshot = "ForthAK47Gunshot";
    public const string ForthDoubleShootGun = "ForthDoubleShootGun";
    public const string MachineGun1 = "MachineGun1";
    public const string MachineGuns = "MachineGuns";
    public const string ManHitByZombie = "ManHitByZombie";
    public const string SimpleGun = "SimpleGun";
    public const string SingleRifleShot = "SingleRifleShot";
    public const string ZombieDie = "ZombieDie";
    public const string ZombieHit = "ZombieHit";

    /// <summary>
    /// These two keys are passed to PlayMusic, for gameplay music and for menu music.
    /// </summary>
    public const string GameBackGround = "GameBackGround";
    public const string MenuBackGround = "MenuBackGround";
	
    void Start()
    {
        if(Singleton<DataManager>.Instance.gameData.settings.soundOnOff == OnOff.Off)
        {
            MuteAll();
        }
        Singleton<SoundController>.Instance.PlayMusic(MenuBackGround);
    }
}
