/*
 * Drives the menu, splash, shop, settings, pause, game-over and in-game HUD UI from one
 * MonoBehaviour, and keeps settings, coin balances, bullets and power-up stock in PlayerPrefs so
 * they survive scene reloads and restarts. Start seeds missing preference keys, resets the per-run
 * keys and picks the landing screen (splash, menu, shop or straight into play) from the static
 * isSplash and backFromGameOver flags and the "reload" preference. Update refreshes distance, kill
 * count and health each frame, shows a timed New Record banner, handles Escape, runs a
 * frame-counted 3-2-1 resume countdown and animates the shield cover. Public panel methods mostly
 * reset a panel's alpha and its fade component's timer before showing it, and scene restarts go
 * through Application.LoadLevel with the statics carrying the wanted screen across. Each power-up
 * spends one stored charge, locks its button by disabling the collider and starts a coroutine that
 * unlocks it after a fixed delay.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

/// <summary>
/// Every field below is wired in the Inspector; most game state this class reads or writes lives in
/// PlayerPrefs rather than in fields, so it outlives Application.LoadLevel and app restarts.
/// </summary>
[System.Serializable]
public class UIControl : MonoBehaviour
{
    /// <summary>
    /// Shown by buyHealth, buyShock, buyShield or buy2X when golden coins fall short;
    /// CancelBuyPopUp hides it again.
    /// </summary>
    public GameObject noEnoughGoldenPopup;
    /// <summary>
    /// Silver-coin counterpart, shown by the buyNGunM methods on a shortfall and hidden by
    /// canceSilverCoinPopup.
    /// </summary>
    public GameObject noEnoughSilverPopup;

    /// <summary>
    /// Its activeSelf is what Update's Escape handling uses to tell active gameplay from the menus.
    /// </summary>
    public GameObject playGameObj;

    /// <summary>
    /// Its local z position is the source of the distance score in Update, at 5 points per unit,
    /// floored.
    /// </summary>
    public Transform carTrasform;

    public GameObject splashPanel;

    public facebookController fbShare;
    public iapController iap;

    /// <summary>
    /// Supplies myHealth for the health bar and totalKillCount for the kill label;
    /// electricShockTimer adds to that kill count directly.
    /// </summary>
    public CarControleScript ObjCarControleScript;

    public GameObject menuPanel;
    public GameObject pausePanel;
    public GameObject hudPanel;
    public GameObject settingPanel;
    public GameObject shopPanel;
    public GameObject gameOverPanel;

    public GameObject powerUps1;
    public GameObject powerUps2;
    public GameObject powerUps3;
    public GameObject powerUps2x;

    public GameObject Quit;

    public GameObject countDownTimer;
    public UILabel aaa;

    public GameObject powerUps1d;
    public GameObject powerUps2xd;

    /// <summary>
    /// Nothing in this class sets it true; while it is true and the isPause preference is 1, Update
    /// runs the resume countdown and clears it at the end.
    /// </summary>
    public bool isResume;

    public GameObject leftKick;
    public GameObject RightKick;

    /// <summary>
    /// Static, so it survives Application.LoadLevel; Store sets it and Nosplash consumes it to land
    /// in the shop.
    /// </summary>
    public static bool backFromGameOver;

    public GameObject Countp1;
    public GameObject Countp2;

    public GUIText shockCount;
    public GUIText shieldCount;
    public GUIText healthCount;

    public GUITexture healthTexture;

    /// <summary>
    /// Frame counter for the resume countdown, set to 180 in Start; Update lowers it by one per
    /// frame and shows 3 for 179 to 121, 2 for 120 to 61 and 1 for 60 to 1.
    /// </summary>
    public int countDown;

    /// <summary>
    /// isShield drives the grow and shrink animation of shieldCover in Update; isElectricShock and
    /// is2X are raised by their power-up methods and cleared by the matching timer coroutines.
    /// </summary>
    public bool isShield;
    public bool isElectricShock;
    public bool isSlowDown;
    public bool is2X;

    public GameObject shieldCover;

    public ParticleSystem shockPower;

    /// <summary>
    /// Static, so it outlives a scene reload; once true, Start calls Nosplash instead of the
    /// two-second splash. back, Store and reloadfromGameOver set it.
    /// </summary>
    public static bool isSplash;

    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject vibrateOn;
    public GameObject vibrateOff;

    public GameObject backForMenu;
    public GameObject backForGamePlay;
    public GameObject backForGameOver;

    public GameObject tild;
    public GameObject button;

    public GameObject soundBG;
    public GameObject vibrateBG;
    public GameObject controleBG;

    public GameObject gun1Panel;
    public GameObject gun2Panel;
    public GameObject gun3Panel;
    public GameObject gun4Panel;
    public GameObject shockPanel;
    public GameObject shieldPanel;
    public GameObject healthPanel;

    public GameObject gun1Alpha;
    public GameObject gun2Alpha;
    public GameObject gun3Alpha;
    public GameObject gun4Alpha;

    public AudioClip buttonClickSound;
    public AudioClip menuSound;
    public AudioClip gamePlaySound;

    public UISprite healthBarSprite;

    public UILabel distanceText;
    public UILabel stareCollectText;
    public UILabel newRecordText;

    /// <summary>
    /// Number of frames the New Record banner stays up; Start sets it to 70 and Update counts it
    /// down only while the banner is showing.
    /// </summary>
    public int recordTimer;

    /// <summary>
    /// carDist is the displayed distance score; _carDist is the offset subtracted from it, captured
    /// while tutorial mode is on so the score starts from zero afterwards.
    /// </summary>
    public int carDist;
    public int _carDist;

    /// <summary>
    /// objStoryScript gates distance scoring in Update through its isDone flag; _storyScript is
    /// only filled by shop, from a StoryScript on this same object.
    /// </summary>
    public StoryScript objStoryScript;
    public StoryScript _storyScript;

    public Camera cam1;

    /// <summary>
    /// Raised by reload: palyAgainTogame when the gameOver preference is 1, otherwise
    /// pausepopUpRestartToGame.
    /// </summary>
    public bool pausepopUpRestartToGame = false;
    public bool palyAgainTogame = false;

    public float timer = 0;
    

    #region power up & shop panel
    /// <summary>
    /// Golden-coin purchase popup, opened by BuyGoldenCoin and closed by cancelPurchageCoin.
    /// </summary>
    public GameObject purchageCoinPopUp;

    //power ups and shop panel
    public GameObject panelPurchageGun1;
    public GameObject panelPurchageGun2;
    public GameObject panelPurchageGun3;
    public GameObject panelPurchageGun4;
    /// <summary>
    /// One popup shared by shieldShop, ShockShop, healthShop and xShop; the item bought depends on
    /// which of buyHealth, buyShock, buyShield or buy2X runs next.
    /// </summary>
    public GameObject panelPurchagePowerUps;

    /// <summary>
    /// These four labels and the four Power* labels below show the same stock counts;
    /// HealthCountManage, ShieldCountManage, ShockCountManage and xCountManage rewrite both of a
    /// pair together to keep them in step.
    /// </summary>
    public UILabel healthText;
    public UILabel shieldText;
    public UILabel shockText;
    public UILabel xText;

    /// <summary>
    /// Silver ("totalCoins") and golden ("totalGoldenCoins") balances in the shop; each purchase
    /// method rewrites the label of the currency it spent.
    /// </summary>
    public UILabel shopSilvercoinText;
    public UILabel totalGoldenCoin;

    public UILabel PowerhealthText;
    public UILabel PowershieldText;
    public UILabel PowershockText;
    public UILabel PowerxText;

    public UILabel gun1BulletText;
    public UILabel gun2BulletText;
    public UILabel gun3BulletText;
    public UILabel gun4BulletText;
    #endregion



    /// <summary>
    /// Runs on every scene load. Keys that must persist are only seeded when missing, per-run keys
    /// (killCount, gameOver, Dist, isPause, lid, rid) are reset each time, and the UI is then built
    /// from whatever the preferences hold.
    /// </summary>
    public void Start()
    {
        // At the 60 fps target the frame-counted timers in Update come to about three seconds for
        // the 180-frame resume countdown and a little over one second for the 70-frame record
        // banner.
        Application.targetFrameRate = 60;
        recordTimer = 70;

        //initiallize the sound and play music
        transform.GetComponent<AudioSource>().clip = menuSound;
        // The menu track is assigned first; the reload branch below, GO and shop swap in
        // gamePlaySound.
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.Play();

        //splash
        if (!isSplash)
        {
            // While the static isSplash is still false the splash coroutine runs; after back,
            // Store or reloadfromGameOver set it, Nosplash picks the landing panel at once.
            StartCoroutine(splash());
        }
        else
            Nosplash();

        PlayerPrefs.SetInt("killCount", 0);
        PlayerPrefs.SetInt("gameOver", 0);
        PlayerPrefs.SetFloat("Dist", 0);

        // PlayerPrefs.GetInt returns 0 for an absent key, so HasKey is what separates a fresh
        // install from a stored 0; existing values are left untouched.
        if (!PlayerPrefs.HasKey("highScore"))
            PlayerPrefs.SetInt("highScore", 0);

        // isOnce starts at 1 on a fresh install, which keeps the New Record banner in Update from
        // appearing until GameOverFun sets it to 0 after the first game.
        if (!PlayerPrefs.HasKey("isOnce"))
            PlayerPrefs.SetInt("isOnce", 1);

        if (!PlayerPrefs.HasKey("totalCoins"))
            PlayerPrefs.SetInt("totalCoins", 0);

        if (!PlayerPrefs.HasKey("totalGoldenCoins"))
            PlayerPrefs.SetInt("totalGoldenCoins", 0);

        if (!PlayerPrefs.HasKey("isSound"))
            PlayerPrefs.SetInt("isSound", 1);

        if (!PlayerPrefs.HasKey("isVibrate"))
            PlayerPrefs.SetInt("isVibrate", 1);

        //tild controle or buttion controle
        if (!PlayerPrefs.HasKey("controlMode"))
            PlayerPrefs.SetInt("controlMode", 1);

        // Time.timeScale is global and not restored by loading a scene, so this undoes a timeScale
        // of 0 left by pause() before a reload.
        Time.timeScale = 1;

        // Clearing the pause flag keeps Update's resume countdown from running on a fresh load.
        PlayerPrefs.SetInt("isPause", 0);

        //if reloaded then directly projected to in game
        if (PlayerPrefs.GetInt("reload") == 1)
        {
            // The reload preference, set by reloadfromGameOver, skips menu and splash and opens
            // gameplay with its music; it is cleared here so only one load is affected.
            pausePanel.SetActive(false);
            hudPanel.SetActive(true);
            menuPanel.SetActive(false);
            playGameObj.SetActive(true);
            PlayerPrefs.SetInt("reload", 0);
            transform.GetComponent<AudioSource>().clip = gamePlaySound;

            if (PlayerPrefs.GetInt("isSound") == 1)
                audio.Play();
        }
        //bullet initiallize
        if (!PlayerPrefs.HasKey("gun1Bullet"))
            PlayerPrefs.SetInt("gun1Bullet", 100);

        // Each gun starts with 100 bullets on a fresh install; the buyNGunM methods add to these
        // stored totals.
        if (!PlayerPrefs.HasKey("gun2Bullet"))
            PlayerPrefs.SetInt("gun2Bullet", 100);

        if (!PlayerPrefs.HasKey("gun3Bullet"))
            PlayerPrefs.SetInt("gun3Bullet", 100);

        if (!PlayerPrefs.HasKey("gun4Bullet"))
            PlayerPrefs.SetInt("gun4Bullet", 100);

        //left kick and right kick count initiallize 
        PlayerPrefs.SetInt("lid", 0);
        // lid and rid are reset on every load; electricShockTimer also clears them and hides
        // leftKick and RightKick at the same time.
        PlayerPrefs.SetInt("rid", 0);


        //power up number
        if (!PlayerPrefs.HasKey("totalShield"))
            PlayerPrefs.SetInt("totalShield", 0);

        // A fresh install gets 2 shock and 2 health charges but no shield or 2x charges.
        if (!PlayerPrefs.HasKey("totalShock"))
            PlayerPrefs.SetInt("totalShock", 2);

        if (!PlayerPrefs.HasKey("2x"))
            PlayerPrefs.SetInt("2x", 0);

        if (!PlayerPrefs.HasKey("totalHealth"))
            PlayerPrefs.SetInt("totalHealth", 2);


        // The screen stays on during tilt-controlled play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The resume countdown is primed at 180 frames with nothing pending.
        countDown = 180;
        isResume = false;


        if (!PlayerPrefs.HasKey("gunType"))
        {
            PlayerPrefs.SetInt("gunType", 1);//pistal
        }

        // gunType defaults to 1; SelectedGunAlpha tints the stored choice red.
        SelectedGunAlpha(PlayerPrefs.GetInt("gunType"));

        //vibrate
        if (PlayerPrefs.GetInt("isVibrate") == 1)
        {
            // Each setting is a pair of on/off objects with exactly one active, matching the
            // stored 0 or 1; the toggle methods in the settings region keep the same pairing.
            vibrateOn.SetActive(true);
            vibrateOff.SetActive(false);
        }
        else
        {
            vibrateOn.SetActive(false);
            vibrateOff.SetActive(true);
        }

        //sound
        if (PlayerPrefs.GetInt("isSound") == 1)
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        else
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }

        //controle mode
        if (PlayerPrefs.GetInt("controlMode") == 1)
        {
            // controlMode 1 activates the tild object and 0 the button object; Tild and Button
            // write the same values.
            tild.SetActive(true);
            button.SetActive(false);
        }
        else
        {
            button.SetActive(true);
            tild.SetActive(false);
        }

        //power ups caontrolation
        if (PlayerPrefs.GetInt("totalShield") <= 0)
            powerUps1.SetActive(false);

        if (PlayerPrefs.GetInt("2x") <= 0)
            powerUps2x.SetActive(false);

        //text of shop panel
        healthText.text = "+" + PlayerPrefs.GetInt("totalHealth");
        // Stock counts get a leading plus sign, so a stock of 3 shows as +3 in both the shop and
        // the power-up labels.
        shieldText.text = "+" + PlayerPrefs.GetInt("totalShield");
        shockText.text = "+" + PlayerPrefs.GetInt("totalShock");
        xText.text = "+" + PlayerPrefs.GetInt("2x");

        //total coins and golden coins
        shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        // Coin balances are written here as bare numbers.
        totalGoldenCoin.text = "" + PlayerPrefs.GetInt("totalGoldenCoins");

        //power ups initialize
        PowerhealthText.text = "+" + PlayerPrefs.GetInt("totalHealth");
        PowershieldText.text = "+" + PlayerPrefs.GetInt("totalShield");
        PowershockText.text = "+" + PlayerPrefs.GetInt("totalShock");
        PowerxText.text = "+" + PlayerPrefs.GetInt("2x");

        //gun's total bulet
        gun1BulletText.text = "" + PlayerPrefs.GetInt("gun1Bullet");
        gun2BulletText.text = "" + PlayerPrefs.GetInt("gun2Bullet");
        gun3BulletText.text = "" + PlayerPrefs.GetInt("gun3Bullet");
        gun4BulletText.text = "" + PlayerPrefs.GetInt("gun4Bullet");



     

        //power ups initiallize
        powerUps1.SetActive(false);
        // All four power-up buttons start hidden; in this class they come back through powerUpsED
        // and powerUpsreposition.
        powerUps2.SetActive(false);
        powerUps3.SetActive(false);
        powerUps2x.SetActive(false);

        // Power-up buttons are offered only when gameAtempt is above 2, so for a stored 0, 1 or 2
        // the HUD shows none of them.
        if (PlayerPrefs.GetInt("gameAtempt") > 2)
            powerUpsED();

       
    }

    /// <summary>
    /// Update is still called while Time.timeScale is 0, which is why the resume countdown here
    /// counts frames instead of seconds.
    /// </summary>
    public void Update()
    {
        // Scoring waits for objStoryScript.isDone. The else binds to the inner if: in tutorial
        // mode _carDist tracks the car, and afterwards carDist is measured from there. Example:
        // tutorial ends at z = 30 (_carDist 150); at z = 40, carDist = 200 - 150 = 50.
        if (objStoryScript != null)
        {
            if (objStoryScript.isDone)
                if (PlayerPrefs.GetInt("istutorialMode") == 0)
                    carDist = Mathf.FloorToInt(carTrasform.localPosition.z * 5) - _carDist;
                else
                    _carDist = Mathf.FloorToInt(carTrasform.localPosition.z * 5);
        }

        // myHealth goes straight into the NGUI fill amount, which spans 0 to 1, so a full bar
        // needs myHealth = 1 as powerUpsP3 sets it.
        healthBarSprite.fillAmount = ObjCarControleScript.myHealth;

        stareCollectText.text = "" + ObjCarControleScript.totalKillCount;
        distanceText.text = "" + carDist;

        //for new highscore init
        if (carDist > PlayerPrefs.GetInt("highScore"))
        {
            // The stored best only changes in waitGameOver, so this compares against the previous
            // best. The banner needs isOnce 0 and lasts recordTimer frames: from 70 it shows for
            // 70 frames, then clears, and since recordTimer stays 0 it does not return this scene.
            if (recordTimer > 0)
                if (PlayerPrefs.GetInt("isOnce") == 0)
                {
                    newRecordText.text = "New Record !";
                    recordTimer--;
                    if (recordTimer <= 0)
                        newRecordText.text = "";
                }
        }

        //back on quit poup
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape during active play (neither game-over nor pause panel up) reloads the
            // GamePlay scene; anywhere else it brings up the quit popup, with alpha and FedIn
            // timer set to 0 first so it starts transparent every time.
            if (playGameObj.activeSelf && !gameOverPanel.activeSelf && !pausePanel.activeSelf)
            {
                //restart in game
                Application.LoadLevel("GamePlay");
            }

            else
            {
                //popup of quit
                Quit.GetComponent<UIPanel>().alpha = 0;
                (Quit.GetComponent(typeof(FedIn)) as FedIn).timer = 0;

                Quit.SetActive(true);
            }
        }

        // Needs pause() to have set isPause to 1 and isResume to be raised. From 180: the first
        // frame gives 179 and shows 3, the 60th gives 120 and shows 2, the 120th gives 60 and
        // shows 1, and the 180th reaches 0 and resumes.
        if (isResume && PlayerPrefs.GetInt("isPause") == 1)
        {
            countDown--;

            if (countDown < 180 && countDown > 120)
                (countDownTimer.transform.GetComponent(typeof(GUIText)) as GUIText).text = "" + 3;

            if (countDown <= 120 && countDown > 60)
                (countDownTimer.transform.GetComponent(typeof(GUIText)) as GUIText).text = "" + 2;

            if (countDown <= 60 && countDown > 0)
                (countDownTimer.transform.GetComponent(typeof(GUIText)) as GUIText).text = "" + 1;

            if (countDown <= 0)
            {
                (countDownTimer.transform.GetComponent(typeof(GUIText)) as GUIText).text = "";

                // Undoes pause(): restores time, clears the pause flag, shows the HUD and unpauses
                // the global AudioListener.
                Time.timeScale = 1;
                PlayerPrefs.SetInt("isPause", 0);

                //back on playe mode
                hudPanel.SetActive(true);
                isResume = false;
                AudioListener.pause = false;
            }

        }

        //start sheld
        if (isShield)
            if (shieldCover.transform.localScale.x < 3)
                shieldCover.transform.localScale += new Vector3(0.31f, 0.31f, 0.31f);

        //reverce shield
        if (!isShield)
        {
            // While isShield is true the cover grows 0.31 per frame until x reaches 3 (from 1 that
            // is 7 frames, ending near 3.17); once shieldTimer clears it, the cover shrinks 0.2
            // per frame while x is above 1, about 11 frames ending near 0.97, before shieldTimer
            // resets it to 1.
            if (shieldCover.activeSelf)
                if (shieldCover.transform.localScale.x > 1)
                    shieldCover.transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
        }
     
    }//update end

    #region popup initiallization
    public void buyIt()
    {
        Debug.Log("buy it");

        
    }

    /// <summary>
    /// Hides the not-enough-golden popup and resets the shared power-up panel's alpha and
    /// FadeinPopUp timer to 0 without deactivating that panel.
    /// </summary>
    public void CancelBuyPopUp()
    {
        noEnoughGoldenPopup.SetActive(false);
        (panelPurchagePowerUps.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
    }

    /// <summary>
    /// Hides the not-enough-silver popup and resets alpha and FadeinPopUp timer on all four gun
    /// panels, since any of them may have raised it.
    /// </summary>
    public void canceSilverCoinPopup()
    {
        noEnoughSilverPopup.SetActive(false);
        (panelPurchageGun1.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchageGun1.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchageGun2.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchageGun2.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchageGun3.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchageGun3.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchageGun4.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchageGun4.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
    }
    #endregion

    #region power ups
    /// <summary>
    /// powerUps2 and powerUps3 are shown whatever the stock; the stock-dependent shield and 2x
    /// buttons are left to powerUpsreposition.
    /// </summary>
    public void powerUpsED()
    {
        powerUpsreposition();
        powerUps2.SetActive(true);
        powerUps3.SetActive(true);
    }

    public void powerUpsreposition()
    {
        // powerUps2x is only turned on here while powerUps1 is active, so with shield stock 0 and
        // 2x stock 3 the 2x button is not shown by this call.
        if (PlayerPrefs.GetInt("totalShield") > 0)
            powerUps1.SetActive(true);

        if (PlayerPrefs.GetInt("2x") > 0)
            if (powerUps1.activeSelf)
                powerUps2x.SetActive(true);
    }
    #endregion


    #region Health Counter
    /// <summary>
    /// Re-reads one stock value and rewrites both of its labels; buyHealth calls it after changing
    /// the stored count, and the three methods below do the same for shield, shock and 2x.
    /// </summary>
    public void HealthCountManage()
    {
        healthText.text = "+" + PlayerPrefs.GetInt("totalHealth");
        PowerhealthText.text = "+" + PlayerPrefs.GetInt("totalHealth");      
    }
    #endregion

    #region ShieldCounter
    public void ShieldCountManage()
    {
        shieldText.text = "+" + PlayerPrefs.GetInt("totalShield");
        PowershieldText.text = "+" + PlayerPrefs.GetInt("totalShield");
    }
    #endregion

    #region shock count manage
    public void ShockCountManage()
    {
        shockText.text = "+" + PlayerPrefs.GetInt("totalShock");
        PowershockText.text = "+" + PlayerPrefs.GetInt("totalShock");

        
    }
    #endregion

    #region 2x count manage
    public void xCountManage()
    {
        xText.text = "+" + PlayerPrefs.GetInt("2x");
        PowerxText.text = "+" + PlayerPrefs.GetInt("2x");

    }
    #endregion



    #region Game Over flow
    /// <summary>
    /// Hides HUD and pause panel at once and defers the results panel by 1.3 s through
    /// waitGameOver; setting isOnce to 0 allows the New Record banner in later games.
    /// </summary>
    public void GameOverFun()
    {
        audio.Pause();
        StartCoroutine(waitGameOver());
        PlayerPrefs.SetInt("isOnce", 0);
        hudPanel.SetActive(false);
        pausePanel.SetActive(false);
    }

    public IEnumerator waitGameOver()
    {
        // WaitForSeconds counts scaled time, so this delay only elapses while Time.timeScale is
        // above 0.
        yield return new WaitForSeconds(1.3f);
                 
        // Swaps gameplay for the results panel and restarts its FedIn1 fade from alpha 0.
        gameOverPanel.SetActive(true);
        playGameObj.SetActive(false);

        (gameOverPanel.GetComponent(typeof(FedIn1)) as FedIn1).timer = 0;
        (gameOverPanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (gameOverPanel.GetComponent(typeof(FedIn1)) as FedIn1).enabled = true;

        (gameOverPanel.transform.FindChild("TotalCoin").transform.GetComponent(typeof(UILabel)) as UILabel).text = "Total Coins: " + PlayerPrefs.GetInt("totalCoins");
        (gameOverPanel.transform.FindChild("Distance").transform.GetComponent(typeof(UILabel)) as UILabel).text = "" + carDist;

        // The best distance is only written here; a run of 420 against a stored 300 stores 420,
        // and the HighDistance label below then shows it.
        if (carDist > PlayerPrefs.GetInt("highScore"))
        {
            PlayerPrefs.SetInt("highScore", carDist);
        }

        (gameOverPanel.transform.FindChild("HighDistance").transform.GetComponent(typeof(UILabel)) as UILabel).text = "" + PlayerPrefs.GetInt("highScore");
    }
    #endregion


    #region equipt of gun
    /// <summary>
    /// Opens the shop with the four gun panels and three power-up panels closed.
    /// </summary>
    public void equip()
    {
        gun1Panel.SetActive(false);
        gun2Panel.SetActive(false);
        gun3Panel.SetActive(false);
        gun4Panel.SetActive(false);

        shieldPanel.SetActive(false);
        shockPanel.SetActive(false);
        healthPanel.SetActive(false);

        shopPanel.SetActive(true);
    }

    #region guns
    /// <summary>
    /// Each selected*Gun method opens its gun purchase popup from alpha 0, disables the shop's
    /// FedIn and dims the shop to 0.2 behind the popup, then stores its gun number (1 to 4) as
    /// gunType and re-tints the gun widgets.
    /// </summary>
    public void selectedSimpleGun()
    {
        panelPurchageGun1.SetActive(true);
        (panelPurchageGun1.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchageGun1.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchageGun1.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FedIn)) as FedIn).enabled = false;

        PlayerPrefs.SetInt("gunType", 1);
        (shopPanel.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0.2f;
        SelectedGunAlpha(PlayerPrefs.GetInt("gunType"));
    }

    /// <summary>
    /// Same flow as selectedSimpleGun, for gunType 2.
    /// </summary>
    public void selectedShotGun()
    {
        panelPurchageGun2.SetActive(true);
        (panelPurchageGun2.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchageGun2.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchageGun2.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FedIn)) as FedIn).enabled = false;
        (shopPanel.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0.2f;

        PlayerPrefs.SetInt("gunType", 2);
        SelectedGunAlpha(PlayerPrefs.GetInt("gunType"));
    }

    /// <summary>
    /// Same flow for gunType 3.
    /// </summary>
    public void selectedMachineGun()
    {
        panelPurchageGun3.SetActive(true);
        (panelPurchageGun3.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchageGun3.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchageGun3.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FedIn)) as FedIn).enabled = false;
        (shopPanel.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0.2f;

        PlayerPrefs.SetInt("gunType", 3);
        SelectedGunAlpha(PlayerPrefs.GetInt("gunType"));
    }

    /// <summary>
    /// Same flow for gunType 4.
    /// </summary>
    public void selectedAK47Gun()
    {
        panelPurchageGun4.SetActive(true);
        (panelPurchageGun4.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchageGun4.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchageGun4.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FedIn)) as FedIn).enabled = false;
        (shopPanel.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0.2f;

        PlayerPrefs.SetInt("gunType", 4);
        SelectedGunAlpha(PlayerPrefs.GetInt("gunType"));
    }

    /// <summary>
    /// Tints the chosen gun's widget red (1,0,0,1) and the other three white; a gunType outside 1
    /// to 4 matches no case and leaves all colours as they were.
    /// </summary>
    public void SelectedGunAlpha(int gunType)
    {
        switch (gunType)
        {
            case 1:
                (gun1Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 0, 0, 1);
                (gun2Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                (gun3Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                (gun4Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                break;
            case 2:
                (gun1Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                (gun2Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 0, 0, 1);
                (gun3Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                (gun4Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                break;
            case 3:
                (gun1Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                (gun2Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                (gun3Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 0, 0, 1);
                (gun4Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                break;
            case 4:
                (gun1Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                (gun2Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                (gun3Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1, 1);
                (gun4Alpha.transform.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 0, 0, 1);
                break;
        }
    }
    #endregion
    #region power up
    /// <summary>
    /// shieldShop, ShockShop, healthShop and xShop open the same shared popup with the same dimming
    /// of the shop; none of them records which item was picked.
    /// </summary>
    public void shieldShop()
    {
        panelPurchagePowerUps.SetActive(true);
        (panelPurchagePowerUps.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = true;
       (shopPanel.transform.GetComponent(typeof(FedIn)) as FedIn).enabled = false;
        (shopPanel.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0.2f;
    }

    public void ShockShop()
    {
        panelPurchagePowerUps.SetActive(true);
        (panelPurchagePowerUps.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = true;
       (shopPanel.transform.GetComponent(typeof(FedIn)) as FedIn).enabled = false;
        (shopPanel.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0.2f;
    }

    public void healthShop()
    {
        panelPurchagePowerUps.SetActive(true);
        (panelPurchagePowerUps.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = true;
       (shopPanel.transform.GetComponent(typeof(FedIn)) as FedIn).enabled = false;
        (shopPanel.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0.2f;
    }

    public void xShop()
    {
        panelPurchagePowerUps.SetActive(true);
        (panelPurchagePowerUps.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = true;
       (shopPanel.transform.GetComponent(typeof(FedIn)) as FedIn).enabled = false;
        (shopPanel.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0.2f;
    }
    #endregion

    #endregion

    /// <summary>
    /// The splash covers the menu for 2 seconds of scaled time, then the menu is shown; Start runs
    /// this only while isSplash is false.
    /// </summary>
    public IEnumerator splash()
    {
        splashPanel.SetActive(true);
       menuPanel.SetActive(false);
        
        yield return new WaitForSeconds(2);
        
        splashPanel.SetActive(false);
        menuPanel.SetActive(true);
    }

    /// <summary>
    /// backFromGameOver is static. When it is set, the scene reload from Store lands in the shop
    /// instead of the menu; it is cleared there, so later reloads do not open the shop again.
    /// </summary>
    public void Nosplash()
    {
        splashPanel.SetActive(false);

        if (backFromGameOver)
        {
            backFromGameOver = false;
            menuPanel.SetActive(false);
            shopPanel.SetActive(true);
        }
        else
            menuPanel.SetActive(true);
    }

   

    #region Setting on Menu

    /// <summary>
    /// Stores 1, unpauses the global listener in case pause() left it paused, plays the background
    /// clip and then the click.
    /// </summary>
    public void SoundOn()
    {
        soundOff.SetActive(false);
        soundOn.SetActive(true);

        PlayerPrefs.SetInt("isSound", 1);

        AudioListener.pause = false;

        if (PlayerPrefs.GetInt("isSound") == 1)
        {
            audio.Play();
            audio.PlayOneShot(buttonClickSound);
        }
    }

    /// <summary>
    /// Pauses the background clip and stores 0 in isSound, the key every click-sound check in this
    /// class reads.
    /// </summary>
    public void SoundOff()
    {
        soundOn.SetActive(false);
        soundOff.SetActive(true);

        audio.Pause();

        PlayerPrefs.SetInt("isSound", 0);

        
        if (PlayerPrefs.GetInt("isSound") == 1)
           audio.PlayOneShot(buttonClickSound);

    }

    /// <summary>
    /// Stores 1 before the check, so the check passes and the device vibrates once through
    /// Handheld.Vibrate.
    /// </summary>
    public void VibrateOn()
    {
        PlayerPrefs.SetInt("isVibrate", 1);

        vibrateOn.SetActive(true);
        vibrateOff.SetActive(false);
          
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        if (PlayerPrefs.GetInt("isVibrate") == 1)
            Handheld.Vibrate();
    }

    public void VibrateOff()
    {
        vibrateOn.SetActive(false);
        vibrateOff.SetActive(true);

        PlayerPrefs.SetInt("isVibrate", 0);

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);
    }



    /// <summary>
    /// Tild stores controlMode 1 and Button stores 0; Start reads the same key on every load to
    /// restore the pair.
    /// </summary>
    public void Tild()
    {
        PlayerPrefs.SetInt("controlMode", 1);

        button.SetActive(false);
        tild.SetActive(true);

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);
    }


    public void Button()
    {
        PlayerPrefs.SetInt("controlMode", 0);

        tild.SetActive(false);
        button.SetActive(true);

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);
    }

    /// <summary>
    /// Logs, plays the click and opens a fixed external web page in the browser.
    /// </summary>
    public void MoreGames()
    {
        Debug.Log("more game sdk Integration");

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        Application.OpenURL("http://www.studio.example");
    }



    /// <summary>
    /// Application.Quit has no effect in the editor, so this only closes a built player.
    /// </summary>
    public void yes()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        Application.Quit();
    }

    /// <summary>
    /// Leaves the quit popup to FedOutQuitFromNo, restarting it with timer1 0 and enabling it.
    /// </summary>
    public void no()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        (Quit.GetComponent(typeof(FedOutQuitFromNo)) as FedOutQuitFromNo).timer1 = 0;
        (Quit.GetComponent(typeof(FedOutQuitFromNo)) as FedOutQuitFromNo).enabled = true;
    }
    #endregion

    /// <summary>
    /// Settings opened from the results screen: of the three back objects only backForGameOver
    /// stays active, and backFromGameOverFun later reopens the results panel.
    /// </summary>
    public void gameOverOption()
    {
        backForMenu.SetActive(false);
        backForGamePlay.SetActive(false);
        backForGameOver.SetActive(true);

        settingPanel.SetActive(true);
        (settingPanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (settingPanel.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        gameOverPanel.SetActive(false);
    }

    /// <summary>
    /// Starts play from menu or shop: swaps the music to gamePlaySound and plays it if sound is on,
    /// shows gameplay and HUD and hides menu and shop.
    /// </summary>
    public void GO()
    {
        transform.GetComponent<AudioSource>().clip = gamePlaySound;

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.Play();

        playGameObj.SetActive(true);
        menuPanel.SetActive(false);
        shopPanel.SetActive(false);
        hudPanel.SetActive(true);

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);
    }


    /// <summary>
    /// Returns from the shop with the menu restarting its FedIn fade from alpha 0.
    /// </summary>
    public void backTomenu()
    {
        shopPanel.SetActive(false);
        menuPanel.SetActive(true);

        (menuPanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (menuPanel.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        (menuPanel.GetComponent(typeof(FedIn)) as FedIn).enabled = true;

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);
    }

    /// <summary>
    /// Switches to gameplay music, caches this object's StoryScript into _storyScript (null if
    /// there is none) and restarts the FedOutMenu component with timer1 0.
    /// </summary>
    public void shop()
    {
        transform.GetComponent<AudioSource>().clip = gamePlaySound;

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.Play();

        _storyScript = gameObject.GetComponent("StoryScript") as StoryScript;

        (menuPanel.GetComponent(typeof(FedOutMenu)) as FedOutMenu).timer1 = 0;
        (menuPanel.GetComponent(typeof(FedOutMenu)) as FedOutMenu).enabled = true;
        

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

    }

    #region Store
    /// <summary>
    /// Opens the golden-coin popup like the item popups: popup from alpha 0, shop FedIn disabled
    /// and shop dimmed to 0.2.
    /// </summary>
    public void BuyGoldenCoin()
    {
        Debug.Log("in app");

        purchageCoinPopUp.SetActive(true);
        (purchageCoinPopUp.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (purchageCoinPopUp.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).timer = 0;
        (purchageCoinPopUp.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = true;
       (shopPanel.transform.GetComponent(typeof(FedIn)) as FedIn).enabled = false;
        (shopPanel.transform.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0.2f;
    }

    /// <summary>
    /// Each cancel method disables the popup's FadeinPopUp, hides the popup and restarts
    /// FadeOutShop on the shop panel with timer 0; cancelGun1PopUp to cancelGun4PopUp follow the
    /// same steps.
    /// </summary>
    public void cancelPurchageCoin()
    {
        Debug.Log("cancle purchage coin");
        (purchageCoinPopUp.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = false;
        purchageCoinPopUp.SetActive(false);
        
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).timer = 0;
    }

    public void cancelGun1PopUp()
    {
        (panelPurchageGun1.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = false;
        panelPurchageGun1.SetActive(false);
        
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).timer = 0;
    }

    public void cancelGun2PopUp()
    {
        panelPurchageGun2.SetActive(false);
        (panelPurchageGun2.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = false;
      
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).timer = 0;
    }

    public void cancelGun3PopUp()
    {
        (panelPurchageGun3.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = false;
        panelPurchageGun3.SetActive(false);
       
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).timer = 0;
    }

    public void cancelGun4PopUp()
    {
        (panelPurchageGun4.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = false;
        panelPurchageGun4.SetActive(false);
       
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).timer = 0;
    }

  
    #region gun coin purchage
    /// <summary>
    /// Silver-coin ammo packs share one price table for every gun: 20 coins for 50 bullets, 50 for
    /// 150, 100 for 400, 200 for 1000. The check is &gt;=, so an exact balance buys. Example: 70
    /// coins and 100 bullets, buy2 leaves 20 coins and 250 bullets.
    /// </summary>
    public void buy1Gun1()
    {
        Debug.Log("buy 1 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 20)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 20);
            PlayerPrefs.SetInt("gun1Bullet", PlayerPrefs.GetInt("gun1Bullet") + 50);
            gun1BulletText.text = "" + PlayerPrefs.GetInt("gun1Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            // On a shortfall nothing is spent; the popup is activated at alpha 0 with its FedIn
            // timer reset, and canceSilverCoinPopup closes it.
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;
            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;           
        }
    }

    /// <summary>
    /// Tier 2 for gun 1: 50 coins for 150 bullets.
    /// </summary>
    public void buy2Gun1()
    {
        Debug.Log("buy 2 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 50)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 50);
            PlayerPrefs.SetInt("gun1Bullet", PlayerPrefs.GetInt("gun1Bullet") + 150);
            gun1BulletText.text = "" + PlayerPrefs.GetInt("gun1Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    /// <summary>
    /// Tier 3: with 250 coins and 300 bullets, 150 coins and 700 bullets remain.
    /// </summary>
    public void buy3Gun1()
    {
        Debug.Log("buy 3 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 100)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 100);
            PlayerPrefs.SetInt("gun1Bullet", PlayerPrefs.GetInt("gun1Bullet") + 400);
            gun1BulletText.text = "" + PlayerPrefs.GetInt("gun1Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    /// <summary>
    /// Tier 4: a balance of 199 fails the &gt;= 200 check and shows the popup without spending.
    /// </summary>
    public void buy4Gun1()
    {
        Debug.Log("buy 4 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 200)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
            PlayerPrefs.SetInt("gun1Bullet", PlayerPrefs.GetInt("gun1Bullet") + 1000);
            gun1BulletText.text = "" + PlayerPrefs.GetInt("gun1Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    /// <summary>
    /// Gun 2 packs use the same tiers but write gun2Bullet and gun2BulletText.
    /// </summary>
    public void buy1Gun2()
    {
        Debug.Log("buy 1 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 20)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 20);
            PlayerPrefs.SetInt("gun2Bullet", PlayerPrefs.GetInt("gun2Bullet") + 50);
            gun2BulletText.text = "" + PlayerPrefs.GetInt("gun2Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    public void buy2Gun2()
    {
        Debug.Log("buy 2 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 50)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 50);
            PlayerPrefs.SetInt("gun2Bullet", PlayerPrefs.GetInt("gun2Bullet") + 150);
            gun2BulletText.text = "" + PlayerPrefs.GetInt("gun2Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    public void buy3Gun2()
    {
        Debug.Log("buy 3 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 100)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 100);
            PlayerPrefs.SetInt("gun2Bullet", PlayerPrefs.GetInt("gun2Bullet") + 400);
            gun2BulletText.text = "" + PlayerPrefs.GetInt("gun2Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    public void buy4Gun2()
    {
        Debug.Log("buy 4 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 200)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
            PlayerPrefs.SetInt("gun2Bullet", PlayerPrefs.GetInt("gun2Bullet") + 1000);
            gun2BulletText.text = "" + PlayerPrefs.GetInt("gun2Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    /// <summary>
    /// Gun 3 packs use the same tiers on gun3Bullet and gun3BulletText.
    /// </summary>
    public void buy1Gun3()
    {
        Debug.Log("buy 1 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 20)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 20);
            PlayerPrefs.SetInt("gun3Bullet", PlayerPrefs.GetInt("gun3Bullet") + 50);
            gun3BulletText.text = "" + PlayerPrefs.GetInt("gun3Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    public void buy2Gun3()
    {
        Debug.Log("buy 2 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 50)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 50);
            PlayerPrefs.SetInt("gun3Bullet", PlayerPrefs.GetInt("gun3Bullet") + 150);
            gun3BulletText.text = "" + PlayerPrefs.GetInt("gun3Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    public void buy3Gun3()
    {
        Debug.Log("buy 3 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 100)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 100);
            PlayerPrefs.SetInt("gun3Bullet", PlayerPrefs.GetInt("gun3Bullet") + 400);
            gun3BulletText.text = "" + PlayerPrefs.GetInt("gun3Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    public void buy4Gun3()
    {
        Debug.Log("buy 4 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 200)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
            PlayerPrefs.SetInt("gun3Bullet", PlayerPrefs.GetInt("gun3Bullet") + 1000);
            gun3BulletText.text = "" + PlayerPrefs.GetInt("gun3Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    /// <summary>
    /// Gun 4 packs use the same tiers on gun4Bullet and gun4BulletText.
    /// </summary>
    public void buy1Gun4()
    {
        Debug.Log("buy 1 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 20)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 20);
            PlayerPrefs.SetInt("gun4Bullet", PlayerPrefs.GetInt("gun4Bullet") + 50);
            gun4BulletText.text = "" + PlayerPrefs.GetInt("gun4Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    public void buy2Gun4()
    {
        Debug.Log("buy 2 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 50)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 50);
            PlayerPrefs.SetInt("gun4Bullet", PlayerPrefs.GetInt("gun4Bullet") + 150);
            gun4BulletText.text = "" + PlayerPrefs.GetInt("gun4Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    public void buy3Gun4()
    {
        Debug.Log("buy 3 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 100)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 100);
            PlayerPrefs.SetInt("gun4Bullet", PlayerPrefs.GetInt("gun4Bullet") + 400);
            gun4BulletText.text = "" + PlayerPrefs.GetInt("gun4Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }

    public void buy4Gun4()
    {
        Debug.Log("buy 4 gun 1");
        if (PlayerPrefs.GetInt("totalCoins") >= 200)
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
            PlayerPrefs.SetInt("gun4Bullet", PlayerPrefs.GetInt("gun4Bullet") + 1000);
            gun4BulletText.text = "" + PlayerPrefs.GetInt("gun4Bullet");
            shopSilvercoinText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            noEnoughSilverPopup.SetActive(true);
            noEnoughSilverPopup.GetComponent<UIPanel>().alpha = 0;

            (noEnoughSilverPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        }
    }
    #endregion

    /// <summary>
    /// Closes the shared power-up popup and brings the shop back through FadeOutShop, like the gun
    /// cancel methods.
    /// </summary>
    public void cancelPowerUps()
    {
        panelPurchagePowerUps.SetActive(false);

        (panelPurchagePowerUps.transform.GetComponent(typeof(FadeinPopUp)) as FadeinPopUp).enabled = false;
        
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).enabled = true;
        (shopPanel.transform.GetComponent(typeof(FadeOutShop)) as FadeOutShop).timer = 0;
    }

    #region golden coin purchasage
    /// <summary>
    /// Each golden-coin power-up adds 2 charges: health costs 100, shock 150, shield 200 and 2x
    /// 300. Example: 260 golden coins buy a shield, leaving 60 and adding 2 to totalShield.
    /// </summary>
    public void buyHealth()
    {
        if (PlayerPrefs.GetInt("totalGoldenCoins") >= 100)
        {
            PlayerPrefs.SetInt("totalGoldenCoins", PlayerPrefs.GetInt("totalGoldenCoins") - 100);
            PlayerPrefs.SetInt("totalHealth", PlayerPrefs.GetInt("totalHealth") + 2);
            HealthCountManage();
            totalGoldenCoin.text = "+" + PlayerPrefs.GetInt("totalGoldenCoins");
           
        }
        else
        {
            // Shortfall path: nothing is spent, and the popup is reset to alpha 0 with its FedIn
            // timer 0 before it is activated.
            noEnoughGoldenPopup.GetComponent<UIPanel>().alpha = 0;
            (noEnoughGoldenPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
            noEnoughGoldenPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Shock pack: 150 golden coins for 2 totalShock charges, then ShockCountManage refreshes both
    /// labels.
    /// </summary>
    public void buyShock()
    {
        if (PlayerPrefs.GetInt("totalGoldenCoins") >= 150)
        {
            PlayerPrefs.SetInt("totalGoldenCoins", PlayerPrefs.GetInt("totalGoldenCoins") - 150);
            PlayerPrefs.SetInt("totalShock", PlayerPrefs.GetInt("totalShock") + 2);
            ShockCountManage();
            totalGoldenCoin.text = "+" + PlayerPrefs.GetInt("totalGoldenCoins");
        }
        else
        {
            noEnoughGoldenPopup.GetComponent<UIPanel>().alpha = 0;
            (noEnoughGoldenPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
            noEnoughGoldenPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Shield pack: 200 golden coins for 2 totalShield charges.
    /// </summary>
    public void buyShield()
    {
        if (PlayerPrefs.GetInt("totalGoldenCoins") >= 200)
        {
            PlayerPrefs.SetInt("totalGoldenCoins", PlayerPrefs.GetInt("totalGoldenCoins") - 200);
            PlayerPrefs.SetInt("totalShield", PlayerPrefs.GetInt("totalShield") + 2);
            ShieldCountManage();
            totalGoldenCoin.text = "+" + PlayerPrefs.GetInt("totalGoldenCoins");
        }
        else
        {
            noEnoughGoldenPopup.GetComponent<UIPanel>().alpha = 0;
            (noEnoughGoldenPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
            noEnoughGoldenPopup.SetActive(true);
        }
    }

    /// <summary>
    /// 2x pack: with 299 golden coins the &gt;= 300 check fails and only the popup appears.
    /// </summary>
    public void buy2X()
    {
        if (PlayerPrefs.GetInt("totalGoldenCoins") >= 300)
        {
            PlayerPrefs.SetInt("totalGoldenCoins", PlayerPrefs.GetInt("totalGoldenCoins") - 300);
            PlayerPrefs.SetInt("2x", PlayerPrefs.GetInt("2x") + 2);
            xCountManage();
            totalGoldenCoin.text = "+" + PlayerPrefs.GetInt("totalGoldenCoins");
        }
        else
        {
            noEnoughGoldenPopup.GetComponent<UIPanel>().alpha = 0;
            (noEnoughGoldenPopup.transform.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
            noEnoughGoldenPopup.SetActive(true);
        }
    }
    #endregion
    #endregion

    #region UIControle
    /// <summary>
    /// Order: pause the global AudioListener, set isPause 1 for Update's resume countdown, show the
    /// pause panel from alpha 0, click, hide the HUD, then stop scaled time.
    /// </summary>
    public void pause()
    {
        AudioListener.pause = true;

        PlayerPrefs.SetInt("isPause", 1);

        (pausePanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (pausePanel.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        pausePanel.SetActive(true);

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        hudPanel.SetActive(false);

        // With timeScale 0, scaled waits such as the power-up timers and waitGameOver stall until
        // Update's countdown sets it back to 1.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Only plays the click and restarts FedOutPauseMenuFroresume with timer1 0; time is restored
    /// later by Update's countdown.
    /// </summary>
    public void resume()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);
        (pausePanel.GetComponent(typeof(FedOutPauseMenuFroresume)) as FedOutPauseMenuFroresume).timer1 = 0;
        (pausePanel.GetComponent(typeof(FedOutPauseMenuFroresume)) as FedOutPauseMenuFroresume).enabled = true;
    }

    /// <summary>
    /// Back to the menu through a full scene reload: isSplash true skips the splash and
    /// backFromGameOver false makes Nosplash show the menu.
    /// </summary>
    public void back()
    {
        isSplash = true;
        backFromGameOver = false;

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        (menuPanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (menuPanel.GetComponent(typeof(FedIn)) as FedIn).timer = 0;

        Application.LoadLevel("GamePlay");
    }

    /// <summary>
    /// Reloads the scene and sets the static backFromGameOver so Nosplash opens the shop instead of
    /// the menu; the statics survive the reload.
    /// </summary>
    public void Store()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);//audio for Button press


        Application.LoadLevel("GamePlay");
        isSplash = true;
        backFromGameOver = true;

        menuPanel.SetActive(false);
        shopPanel.SetActive(true);

        Debug.Log("Store");
    }

    /// <summary>
    /// Settings opened from the pause screen: backForGamePlay is the active back object, and
    /// backFromGamePlayFun reopens the pause panel.
    /// </summary>
    public void gamePlayOption()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        backForMenu.SetActive(false);
        backForGamePlay.SetActive(true);
        backForGameOver.SetActive(false);

        pausePanel.SetActive(false);

        (settingPanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (settingPanel.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        settingPanel.SetActive(true);
    }

    /// <summary>
    /// Plays the click and opens a fixed social page in the browser.
    /// </summary>
    public void FB()

    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);
  
        Application.OpenURL("https://www.facebook.com/pages/example-game-page/0000000000000000");
    }

    /// <summary>
    /// Same as FB for a second fixed social page.
    /// </summary>
    public void Twitter()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        Application.OpenURL("https://twitter.com/examplestudio");

    }

    /// <summary>
    /// Picks the restart flag from the gameOver preference, which Start resets to 0 on each load.
    /// </summary>
    public void reload()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);


        if (PlayerPrefs.GetInt("gameOver") == 1)
            palyAgainTogame = true;
        else
            pausepopUpRestartToGame = true;
    }

    /// <summary>
    /// The restart from pause is handed to FedOutPauseMenuFromRestart, restarted here with timer1
    /// 0.
    /// </summary>
    public void reloadfromPause()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);


        (pausePanel.GetComponent(typeof(FedOutPauseMenuFromRestart)) as FedOutPauseMenuFromRestart).timer1 = 0;
        (pausePanel.GetComponent(typeof(FedOutPauseMenuFromRestart)) as FedOutPauseMenuFromRestart).enabled = true;
    }

    /// <summary>
    /// Sets isSplash and the reload preference before FedOutGameOverMenu runs, so the next Start
    /// skips the splash and goes straight into gameplay.
    /// </summary>
    public void reloadfromGameOver()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        isSplash = true;

        PlayerPrefs.SetInt("reload", 1);

        (gameOverPanel.GetComponent(typeof(FedOutGameOverMenu)) as FedOutGameOverMenu).timer1 = 0;
        (gameOverPanel.GetComponent(typeof(FedOutGameOverMenu)) as FedOutGameOverMenu).enabled = true;

    }

    public void backFromSetting()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);
    }

    /// <summary>
    /// Closes settings and shows the menu from alpha 0, re-enabling its FedIn in case it was
    /// disabled.
    /// </summary>
    public void backFromMenuFun()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        settingPanel.SetActive(false);

        (menuPanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (menuPanel.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        menuPanel.SetActive(true);
        (menuPanel.GetComponent(typeof(FedIn)) as FedIn).enabled = true;
    }

    /// <summary>
    /// Returns to the pause panel from alpha 0; time stays stopped because timeScale is not touched
    /// here.
    /// </summary>
    public void backFromGamePlayFun()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        settingPanel.SetActive(false);

        (pausePanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (pausePanel.GetComponent(typeof(FedIn)) as FedIn).timer = 0;
        pausePanel.SetActive(true);
    }

    /// <summary>
    /// Returns to the results panel, resetting FedIn1, the fade component waitGameOver uses on that
    /// panel.
    /// </summary>
    public void backFromGameOverFun()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        settingPanel.SetActive(false);

        (gameOverPanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (gameOverPanel.GetComponent(typeof(FedIn1)) as FedIn1).timer = 0;
        gameOverPanel.SetActive(true);
    }

    /// <summary>
    /// Instant swap with no fade, unlike backTomenu.
    /// </summary>
    public void backFromShop()
    {
        shopPanel.SetActive(false);
        menuPanel.SetActive(true);
    }

    /// <summary>
    /// Settings from the main menu: backForMenu is the active back object, and backFromMenuFun
    /// returns to the menu.
    /// </summary>
    public void setting()
    {
        backForMenu.SetActive(true);
        backForGamePlay.SetActive(false);
        backForGameOver.SetActive(false);

        if (PlayerPrefs.GetInt("isSound") == 1)
            audio.PlayOneShot(buttonClickSound);

        menuPanel.SetActive(false);

        (settingPanel.GetComponent(typeof(UIPanel)) as UIPanel).alpha = 0;
        (settingPanel.GetComponent(typeof(FedIn)) as FedIn).timer = 0;

        settingPanel.SetActive(true);

    }
    #endregion

    #region powerups and timer
    // powerups controle


    public void powerUpsP1()
    {
        // Shield: spends one charge, swaps the button's first child for its second, disables its
        // collider so it cannot fire again, shows shieldCover and starts the 10 s shieldTimer;
        // with no charge it only logs.
        if (PlayerPrefs.GetInt("totalShield") >= 1)
        {
            isShield = true;
            PlayerPrefs.SetInt("totalShield", PlayerPrefs.GetInt("totalShield") - 1);

            powerUps1.transform.GetChild(0).transform.gameObject.SetActive(false);
            powerUps1.transform.GetChild(1).transform.gameObject.SetActive(true);

            powerUps1.transform.gameObject.collider.enabled = false;
            shieldCover.SetActive(true);

            StartCoroutine(shieldTimer());
        }
        else
            Debug.Log("No more shield PowerUps");
    }

    /// <summary>
    /// Shock: same charge and button-locking steps, plays shockPower and starts electricShockTimer,
    /// which does the kill sweep after 2 s.
    /// </summary>
    public void powerUpsP2()
    {
        if (PlayerPrefs.GetInt("totalShock") >= 1)
        {
            isElectricShock = true;
            PlayerPrefs.SetInt("totalShock", PlayerPrefs.GetInt("totalShock") - 1);

            shockPower.Play();

            powerUps2.transform.GetChild(0).transform.gameObject.SetActive(false);
            powerUps2.transform.GetChild(1).transform.gameObject.SetActive(true);

            powerUps2.transform.gameObject.collider.enabled = false;

            StartCoroutine(electricShockTimer());
        }
        else
            Debug.Log("No more Shock PowerUps");
    }

    /// <summary>
    /// Health: a charge refills myHealth to 1, the top of the health bar's range; HelthManagment(0)
    /// runs whether or not a charge was spent.
    /// </summary>
    public void powerUpsP3()
    {
        if (PlayerPrefs.GetInt("totalHealth") >= 1)
        {
            PlayerPrefs.SetInt("totalHealth", PlayerPrefs.GetInt("totalHealth") - 1);

            ObjCarControleScript.myHealth = 1;
        }
        else
            Debug.Log("No more health PowerUps");

        ObjCarControleScript.HelthManagment(0);
    }

    /// <summary>
    /// 2x: spends one charge, raises is2X and locks the button until xTimer ends 10 s later.
    /// </summary>
    public void powerUps2xfun()
    {
        if (PlayerPrefs.GetInt("2x") >= 1)
        {
            PlayerPrefs.SetInt("2x", PlayerPrefs.GetInt("2x") - 1);

            is2X = true;

            powerUps2x.transform.GetChild(0).transform.gameObject.SetActive(false);
            powerUps2x.transform.GetChild(1).transform.gameObject.SetActive(true);

            powerUps2x.transform.gameObject.collider.enabled = false;

            StartCoroutine(xTimer());
        }
        else
            Debug.Log("no more 2x");

    }

    /// <summary>
    /// After 10 s of scaled time clears is2X and unlocks the button. With no 2x charges left it
    /// hides the button, gives a visible shield button the anchor offset shieldTimer gives the 2x
    /// button, and re-runs powerUpsreposition.
    /// </summary>
    public IEnumerator xTimer()
    {
        yield return new WaitForSeconds(10);
        is2X = false;


        powerUps2x.transform.GetChild(0).transform.gameObject.SetActive(true);
        powerUps2x.transform.GetChild(1).transform.gameObject.SetActive(false);

        powerUps2x.transform.gameObject.collider.enabled = true;

        if (PlayerPrefs.GetInt("2x") <= 0)
        {
            powerUps2x.SetActive(false);
            if (powerUps1.activeSelf)
                powerUps1.transform.GetComponent<UIAnchor>().relativeOffset = new Vector2(0.31f, 0.07f);

            powerUpsreposition();
        }
    }

    public IEnumerator shieldTimer()
    {
        // isShield is cleared first so Update's shrink animation runs during the extra 0.2 s,
        // before the cover is hidden and reset to scale 1 for the next use.
        yield return new WaitForSeconds(10);

        isShield = false;
        powerUps1.transform.gameObject.collider.enabled = true;

        powerUps1.transform.GetChild(0).transform.gameObject.SetActive(true);
        powerUps1.transform.GetChild(1).transform.gameObject.SetActive(false);


        yield return new WaitForSeconds(0.2f);

        shieldCover.SetActive(false);
        shieldCover.transform.localScale = new Vector3(1, 1, 1);

        // Out of shields: hide the button and re-anchor a visible 2x button. powerUpsreposition
        // then shows neither, since shield stock is 0 and 2x needs an active shield button, but a
        // 2x button already active stays active.
        if (PlayerPrefs.GetInt("totalShield") <= 0)
        {
            powerUps1.SetActive(false);
            if (powerUps2x.activeSelf)
                powerUps2x.transform.GetComponent<UIAnchor>().relativeOffset = new Vector2(0.31f, 0.07f);

            powerUpsreposition();
        }
    }

    /// <summary>
    /// Two seconds after activation, every object tagged Climbed at that moment shows its
    /// BloodSplat child, adds to the kill count by clone name and is destroyed 0.2 s later.
    /// </summary>
    public IEnumerator electricShockTimer()
    {
        yield return new WaitForSeconds(2);


        GameObject[] clonezombieParts;
        clonezombieParts = GameObject.FindGameObjectsWithTag("Climbed");


        for (int i = 0; i < clonezombieParts.Length; i++)
        {
            clonezombieParts[i].transform.FindChild("BloodSplat").transform.gameObject.SetActive(true);

            // zombie2(Clone) adds 2 and zombie3(Clone) adds 3 to totalKillCount; other names score
            // nothing here. One of each gives +5.
            switch ( clonezombieParts[i].gameObject.name)
            {
                case "zombie2(Clone)":

                    ObjCarControleScript.totalKillCount+=2;
                     break;

                case "zombie3(Clone)":
                    ObjCarControleScript.totalKillCount += 3;
                     break;
            }

            // The 0.2 s delay on Destroy lets the blood splat show before the object goes.
            Destroy(clonezombieParts[i], 0.2f);
        }

        shockPower.Stop();

        //refresh to normal
        PlayerPrefs.SetInt("lid", 0);
        // Clears lid and rid and hides both kick objects, then unlocks the shock button for the
        // next charge.
        PlayerPrefs.SetInt("rid", 0);

        leftKick.SetActive(false);
        RightKick.SetActive(false);


        isElectricShock = false;

        powerUps2.transform.gameObject.collider.enabled = true;

        powerUps2.transform.GetChild(0).transform.gameObject.SetActive(true);
        powerUps2.transform.GetChild(1).transform.gameObject.SetActive(false);
    }

    #endregion

    #region some extra method
    public void countDownForResume()
    {
    }
    #endregion
}
