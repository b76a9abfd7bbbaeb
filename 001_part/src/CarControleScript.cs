/*
 * Runs an endless-runner car. Each frame it reads PlayerPrefs flags for pause, sound and control
 * mode, then moves the car forward at a speed that ramps up. It also leapfrogs two road segments
 * ahead of the car, spawns zombies, pickups and trees, and steers from tilt, arrow keys or
 * on-screen touch buttons. Crashes, zombie hits, wall scraping and active kick prompts all lower
 * one health value, and game over fires the first time it drops below zero. Awake has to run
 * first: it builds the road segments that Update moves and finds the story object that gates
 * driving.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[UnityEngine.AddComponentMenu("CarPhys/Scripts/Car Control Script")]
public class CarControleScript : MonoBehaviour {
	public Camera myCam;
	public GameObject pathPrefab1;
	public Animator animator;
	public Transform skyPanel;
	public UISprite bloodSprite;
	public CarCameraScript carCameraScript;
	public GameObject zombie1;
	public GameObject zombie2;
	/// <summary>
	/// Divisor for the forward step once speed is capped; Awake sets it to 10 and
	/// carSpeedCalculation lowers it toward 2.
	/// </summary>
	public float increaseFactor;
	public bool changeAngle;
	public GameObject carBody;
	public bool isStartGame;
	/// <summary>
	/// Guard so the coin award and GameOverFun run only on the first frame that health goes below
	/// zero.
	/// </summary>
	public bool callOnce;
	/// <summary>
	/// Machine-gun gate: false for 0.1 s after each shot, which limits fireBullet3 to about ten
	/// rounds a second.
	/// </summary>
	public bool delay;
	/// <summary>
	/// Starts at 1; HelthManagment shows a warning below 0.2 and ends the game below 0.
	/// </summary>
	public float myHealth;
	public float fogDensVal;
	public int fogVal;
	public bool isTireRotate;
	public GameObject leftDust;
	public GameObject rightDust;
	public GameObject leftTrail;
	public GameObject rightTrail;
	public GameObject LeftKickObj;
	public GameObject RightKickObj;
	public StoryScript  objStoryScript;
	public GameObject tutorialLeftKick;
	public GameObject tutorialRightKick;
	public GameObject tutorialShoot;
	public GUIText tutorialtext;
	public GameObject fireButton;
	
	public StoryScript storyscript;
	public tutorialMode tutorialmode;
	public GameObject helthObj;
	public GameObject GamePlayObj;
	public GameObject TreeObstacle;

	public float smoothTime;
	
	public float tempDistForHealthGen;
	public float tempDistForPowerupsGen;
	
	public GameObject FLTire;
	public GameObject FRTire;
	
	public GameObject RLTire;
	public GameObject RRTire;
	
	public GameObject leftSpark;
 	public GameObject rightSpark;
	 
    public  GameObject collectibleShield;
	public  GameObject collectibleShock;    
	public  GameObject collectible2x;
	public  GameObject collectibleHealth;
	 
	public GameObject muzzleFlash;
	public GameObject bloodPatch;
	/// <summary>
	/// Frame countdown set to 11 by a crash; bloodEffectFun flashes the blood patch as it counts
	/// down.
	/// </summary>
	public float bloodTimer;
	public GameObject pausePanel;
	public  GameObject hudPanel;
	 
	public GameObject leftButton;
 	public GameObject rightButton;
 	public GameObject leftRightButton;
	
	/// <summary>
	/// Set while paused so the first unpaused frame restores the animator and time scale exactly
	/// once.
	/// </summary>
	public bool isOnceCall;
	
	public GameObject path1;
	public GameObject path2;
	
	public GameObject temp5;
	
	public UIControl anchor;

	public Transform rearL;
	public Transform rearR;
	/// <summary>
	/// Z of the most recent spawn; Generation places each new item 5 units beyond it and runs only
	/// while the car is past it.
	/// </summary>
	public float zFactor;
	public GUIText lowHealthIndicator;
	 
	/// <summary>
	/// x, y and z copy the car's local position on each unpaused frame; y is the target height in
	/// button steering.
	/// </summary>
	public float x;
	public float y;
	public float z;
	 
	public bool bulletDelay;
	public GameObject bullet;
	public GUIText distance;
	public int totalKillCount;
	 
	/// <summary>
	/// In button and touch steering this is the target x, clamped to ±0.4; in tilt mode it holds
	/// that frame's tilt step instead.
	/// </summary>
	public float carXpos;
	/// <summary>
	/// Body roll in degrees, clamped to ±3 by every path that changes it.
	/// </summary>
	public float carZangle;
	/// <summary>
	/// Accumulated tilt target x, pinned at ±0.4 once it goes past that.
	/// </summary>
	public float xFactor;
	
	public string myText = "Wel Come to our Game !";
	
	public GUIText welComeText;
	
	public bool isStart;	
	
	/// <summary>
	/// Forward step driver, also used for tire spin; 0.1 at start and 0.3 at the cap.
	/// </summary>
	public float speedTimer;
	
	/// <summary>
	/// Gun id 1 to 4 read from "gunType"; it picks the model, the bullet tag, the sound and which
	/// ammo counter is spent.
	/// </summary>
	public int selectedGun;
	
	public GameObject simpleGun;
	public GameObject shotGun;
	public GameObject MachineGun;
	public GameObject Ak47Gun;
	public GameObject gunPoint;
	
	public AudioClip carCrash;
	public AudioClip firstSimpleGunShot;
    public AudioClip SecondShootGunShot;
    public AudioClip thirdM4GunShot;
    public AudioClip forthAK47GunShot;
	
	/// <summary>
	/// Obstacle randomizers on children 2 and 3 of each road segment, found in pathObstacleGen and
	/// re-rolled when a segment jumps ahead.
	/// </summary>
	public RandomObsManagment randObsManagScript3path1;
	public RandomObsManagment randObsManagScript4path1;
	public RandomObsManagment randObsManagScript3path2;
	public RandomObsManagment randObsManagScript4path2;
	
	public controlMode myControlMode;
	/// <summary>
	/// Sets starting values. pathObstacleGen must come before any Update, because Update reads
	/// path1, path2 and their randomizers, and TypeText finds the story object that gates forward
	/// motion.
	/// </summary>
	public virtual void Awake(){
		increaseFactor = 10;
		callOnce = true;
		fogDensVal = 0;
		fogVal = 0;
		welComeText.enabled = false;
		// Keeps the sky panel 23 units ahead of the car; Update repeats this every frame.
		skyPanel.localPosition = new Vector3(0,0,transform.localPosition.z + 23);
		pathObstacleGen();
		myHealth = 1;
		isStartGame = true;
		tempDistForHealthGen = 100;
		tempDistForPowerupsGen = 70;
		carCameraScript = myCam.transform.GetComponent(typeof(CarCameraScript)) as CarCameraScript;
		// Dust effects stay off for the first three attempts, while "gameAtempt" is 0, 1 or 2.
		if(PlayerPrefs.GetInt("gameAtempt") < 3){
			leftDust.SetActive(false);
			rightDust.SetActive(false);
		}
		else{
			leftDust.SetActive(true);
			rightDust.SetActive(true);
		}
		bloodTimer = 0;
		
		delay = true;
		bulletDelay = true;
		isStart = false;
		TypeText();
		
		zFactor = 0;
		isOnceCall = false;
		changeAngle = false;
		// The animator is found by the object name "player", so an object with that name must
		// exist in the scene.
		animator = GameObject.Find("player").transform.GetComponent(typeof(Animator)) as Animator;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		// Mode 1 is tilt with the on-screen steering buttons hidden, and mode 0 is buttons; any
		// other value keeps the field's default.
		if(PlayerPrefs.GetInt("controlMode") == 1){
			myControlMode = controlMode.tild;
			leftButton.SetActive(false);
			rightButton.SetActive(false);
			leftRightButton.SetActive(false);
		}
		if(PlayerPrefs.GetInt("controlMode") == 0){
			myControlMode = controlMode.button;
			leftButton.SetActive(true);
			rightButton.SetActive(true);
			leftRightButton.SetActive(true);
		}
		speedTimer = 0.1f;
		// GunSelection does nothing for values outside 1 to 4, so the gun models stay as placed in
		// the scene.
		selectedGun = PlayerPrefs.GetInt("gunType");
		GunSelection(selectedGun);
	}
	/// <summary>
	/// Sending the app to the background opens the pause panel and hands the resume countdown to
	/// the UI; coming back leaves it as it is.
	/// </summary>
	public virtual void OnApplicationPause(bool pauseStatus){
		if(!pauseStatus)
			return;
		PlayerPrefs.SetInt("isPause",1);
		pausePanel.SetActive(true);
		hudPanel.SetActive(false);
		anchor.isResume = false;
		anchor.countDown = 180;
	}
	/// <summary>
	/// Same effect as the paused branch of OnApplicationPause, but callable directly, for example
	/// from a UI button.
	/// </summary>
	public virtual void applicationPause(){
		PlayerPrefs.SetInt("isPause",1);
		pausePanel.SetActive(true);
		hudPanel.SetActive(false);
		anchor.isResume = false;
		anchor.countDown = 180;
	}
	/// <summary>
	/// Marks play as started and hands off to StartStory, which needs an object named "StoryScript"
	/// in the scene.
	/// </summary>
	public virtual void TypeText(){
		isStart = true;
		StartStory();
	}
	public virtual void Update(){
		skyPanel.localPosition = new Vector3(0,0,transform.localPosition.z + 23);
		
		// The control mode is read again every frame, so a change made in settings takes effect
		// without a restart.
		if(PlayerPrefs.GetInt("controlMode") == 1){
			myControlMode = controlMode.tild;
			leftButton.SetActive(false);
			rightButton.SetActive(false);
			leftRightButton.SetActive(false);
		}
		if(PlayerPrefs.GetInt("controlMode") == 0){
			myControlMode = controlMode.button;
			leftButton.SetActive(true);
			rightButton.SetActive(true);
			leftRightButton.SetActive(true);
		}
		// Audio is muted whenever sound is off, or when sound is on and the game is paused.
		if(PlayerPrefs.GetInt("isSound") == 1)
		{
			if(PlayerPrefs.GetInt("isPause") == 1)
				AudioListener.pause = true;
			else
				AudioListener.pause = false;
		}
		else
			AudioListener.pause = true;
		
		// While "isPause" is 1, time scale 0 freezes physics and every WaitForSeconds coroutine,
		// and the early return skips all driving, spawning and input below.
		int myVal = PlayerPrefs.GetInt("isPause");
		if(myVal == 0){
			if(isOnceCall){
				animator.enabled = true;
				isOnceCall = false;
				Time.timeScale = 1;
			}
		}
		else if(myVal == 1){
			animator.enabled = false;
			isOnceCall = true;
			Time.timeScale = 0;
			return;
		 }
		x = transform.localPosition.x;
		y = transform.localPosition.y;
		z = transform.localPosition.z;
		shootButton();
		// Each road segment is 22.94 long and two alternate; once the car passes the far end of
		// one, that segment jumps two lengths ahead (45.88) so the road never runs out. Example:
		// path1 at z 0 moves to z 45.88 once the car passes z 22.94.
		if(transform.localPosition.z > path1.transform.localPosition.z + 22.94f ){
			path1.transform.localPosition = new Vector3(0,0,path1.transform.localPosition.z + 45.88f );
			randObsManagScript3path1.RandomObsSetup();
			randObsManagScript4path1.RandomObsSetup();
		}
		if(transform.localPosition.z > path2.transform.localPosition.z + 22.94f ){
			path2.transform.localPosition = new Vector3(0,0,path2.transform.localPosition.z + 45.88f );
			randObsManagScript3path2.RandomObsSetup();
			randObsManagScript4path2.RandomObsSetup();
		}
		// The car moves forward only after the story reports done, and spawning and steering wait
		// further until the tutorial flag is 0.
		if(objStoryScript != null){
			if(objStoryScript.isDone){
				carSpeedCalculation();
				if(PlayerPrefs.GetInt("istutorialMode") == 0){
					Generation();
					carControlMode();
				}
			}
		}
		carTireRotation();
		if(changeAngle == true)
			suspensionSetUp();
		multiTouch();
		// Each active kick prompt drains 0.0005 health per frame; with both on, full health lasts
		// 1000 frames, which is about 17 s at 60 fps.
		if(PlayerPrefs.GetInt("lid") == 1)
			HelthManagment(0.0005f);
		else
			LeftKickObj.SetActive(false);
		if(PlayerPrefs.GetInt("rid") == 1)
			HelthManagment(0.0005f);
		else
			RightKickObj.SetActive(false);
		bloodEffectFun();
	}
	/// <summary>
	/// Chooses the effect by tag. Obstacle and side-climb hits vibrate, play the crash sound and
	/// start the blood flash before the shield check, so a shield blocks only the shake and damage.
	/// Example: three obstacle hits take health from 1 to 0.1, which shows the warning, and a
	/// fourth pushes it below 0 for game over. Pickups add to a PlayerPrefs counter, update the
	/// anchor UI and destroy the pickup.
	/// </summary>
	public virtual void OnTriggerEnter(Collider coll){
		string tag = coll.gameObject.tag;
		if(tag == "obstacle"){
			if(PlayerPrefs.GetInt("isVibrate") == 1)
				Handheld.Vibrate();
			bloodTimer = 11;
			if(PlayerPrefs.GetInt("isSound") == 1)
				audio.PlayOneShot(carCrash);
			if(anchor.isShield)
				return;
			carCameraScript.Shake();
			HelthManagment(0.300f);
		}
		else if (tag == "Zombie1"){
			if(anchor.isShield)
				return;
			carCameraScript.ShakeForZombies();
			HelthManagment(0.1f);
		}
		else if (tag == "Zombie2"){
			if(anchor.isShield)
				return;
			carCameraScript.ShakeForZombies();
			HelthManagment(0.2f);
		}
		else if (tag == "HIted"){
			if(anchor.isShield)
				return;
			carCameraScript.ShakeForZombies();
			HelthManagment(0.01f);
		}
		else if (tag == "LeftSideClimbed"){
			if(PlayerPrefs.GetInt("isVibrate") == 1)
				Handheld.Vibrate();
			if(PlayerPrefs.GetInt("isSound") == 1)
				audio.PlayOneShot(carCrash);
			bloodTimer = 11;
			// Turns on the first child of the hit object before the shield check, so it appears
			// even while shielded; the object must have at least one child.
			coll.transform.GetChild(0).transform.gameObject.SetActive(true);
			if(anchor.isShield)
				return;
			carCameraScript.Shake();
			HelthManagment(0.300f);
		}
		else if (tag == "RightSideClimbed"){
			if(PlayerPrefs.GetInt("isVibrate") == 1)
				Handheld.Vibrate();
			if(PlayerPrefs.GetInt("isSound") == 1)
				audio.PlayOneShot(carCrash);
			bloodTimer = 11;
			coll.transform.GetChild(0).transform.gameObject.SetActive(true);
			if(anchor.isShield)
				return;
			carCameraScript.Shake();
			HelthManagment(0.300f);
		}
		else if (tag == "Shield"){
			PlayerPrefs.SetInt("totalShield",PlayerPrefs.GetInt("totalShield")+1);
			anchor.ShieldCountManage();
			// Of the four pickups, only shield and 2x ask the anchor to reposition the power-up
			// display.
			anchor.powerUpsreposition();
			Destroy(coll.gameObject);
		}
		else if (tag == "Shock"){
			PlayerPrefs.SetInt("totalShock",PlayerPrefs.GetInt("totalShock")+1);
			anchor.ShockCountManage();
			Destroy(coll.gameObject);
		}
		else if (tag =="Health"){
			PlayerPrefs.SetInt("totalHealth",PlayerPrefs.GetInt("totalHealth")+1);
			anchor.HealthCountManage();
			Destroy(coll.gameObject);
		}
		else if (tag =="2x"){
			PlayerPrefs.SetInt("2x",PlayerPrefs.GetInt("2x")+1);
			anchor.xCountManage();
			anchor.powerUpsreposition();
			Destroy(coll.gameObject);
		}
	}
	/// <summary>
	/// Raycasts each touch up to 100 units and acts on the name of the collider hit. Held Left or
	/// Right changes carXpos and carZangle, and the button-mode lerp in carControlMode turns those
	/// into motion. Lifting the finger sets changeAngle so suspensionSetUp eases the roll back. Gun
	/// 3 fires while the touch is held; guns 1, 2 and 4 fire only when the touch begins. Guns 2 and
	/// 4 also need ammo, but the shoot animation plays either way.
	/// </summary>
	public virtual void multiTouch(){
		if(Input.touchCount > 0){
			for(int i = 0; i < Input.touchCount; i ++){
				Ray ray = myCam.ScreenPointToRay(Input.touches[i].position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray,out hit,100)){
						if(hit.transform.gameObject.name == "Left"){
							if(Input.touches[i].phase == TouchPhase.Ended)
								changeAngle = true;
							if(Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Moved){
								onTouchAction_Over_Left();
								changeAngle = false;
							}
						}
						if(hit.transform.gameObject.name == "Right"){
							if(Input.touches[i].phase == TouchPhase.Ended)
								changeAngle = true;
							if(Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Moved){
								onTouchAction_Over_Right();
								changeAngle = false;
							}
						}
						if(Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Moved){
							if(hit.transform.gameObject.name == "Shoot" && selectedGun == 3){
								fireBullet3();
							}
						}
						if(Input.touches[i].phase == TouchPhase.Began){
							if(hit.transform.gameObject.name == "Shoot"){
								if(selectedGun == 1){
									// Gun 1 has no ammo counter, so it fires on every tap.
									StartCoroutine(fireBullet(1));
								}
								if(selectedGun == 2 && PlayerPrefs.GetInt("gun2Bullet") > 0){
									StartCoroutine(fireBullet(1));
								}
								if(selectedGun == 4 && PlayerPrefs.GetInt("gun4Bullet") > 0){
									StartCoroutine(fireBullet(2));
								}
								animator.SetBool("isShoot",true);
								animator.SetBool("isLeftKick",false);
								animator.SetBool("isRightKick",false);
								StartCoroutine(disableAnimationShoot());
							}
							if(hit.transform.gameObject.name == "LeftKick"){
								LeftKickObj.SetActive(false);
								animator.SetBool("isLeftKick",true);
								animator.SetBool("isShoot",false);
								animator.SetBool("isRightKick",false);
								StartCoroutine(disableAnimationLeft());
							}
							if(hit.transform.gameObject.name == "RightKick"){
								RightKickObj.SetActive(false);
								animator.SetBool("isRightKick",true);
								animator.SetBool("isLeftKick",false);
								animator.SetBool("isShoot",false);
								StartCoroutine(disableAnimationRight());
							}
						}
				}
			}
		}
	}
	/// <summary>
	/// Runs only while the car is past zFactor, and each spawn moves zFactor forward by 1.5 to 2,
	/// so items come about that far apart and 5 units ahead. Before z 40 only zombie1 appears.
	/// After that it spawns health every 100 units, one of three random power-ups every 70, then a
	/// zombie and a possible tree. If nothing spawns, zFactor stays put and the method tries again
	/// on the next frame.
	/// </summary>
	public virtual void Generation(){
		if(transform.localPosition.z > zFactor){
			// Opening stretch: one zombie1 per step and no pickups or trees.
			if(transform.localPosition.z < 40  ){
				temp5 = Instantiate(zombie1,new Vector3(Random.Range(-0.320f,0.320f),-1.950f,(zFactor+5)),Quaternion.Euler(0,180,0)) as GameObject;
				temp5.transform.parent = GamePlayObj.transform;
				zFactor += Random.Range(1.5f,2);
			}
			else{
				if( transform.localPosition.z > tempDistForHealthGen){
					tempDistForHealthGen += 100;
					temp5 = Instantiate(collectibleHealth,new Vector3(Random.Range(-0.320f,0.320f),-1.950f,zFactor + 5),Quaternion.Euler(0,180,0)) as GameObject;
					temp5.transform.parent = GamePlayObj.transform;
					zFactor += Random.Range(1.5f,2);
				}
				if( transform.localPosition.z > tempDistForPowerupsGen){
					tempDistForPowerupsGen += 70;
					// The integer Random.Range excludes its maximum, so this gives 0, 1 or 2 with
					// equal odds.
					int randIndex = Random.Range(0,3);
					if(randIndex == 0){
						temp5 = Instantiate(collectible2x,new Vector3(Random.Range(-0.320f,0.320f),-1.950f,zFactor + 5),Quaternion.Euler(0,180,0)) as GameObject;
						temp5.transform.parent = GamePlayObj.transform;
						zFactor += Random.Range(1.5f,2);
					}
					else if(randIndex == 1){
						temp5 = Instantiate(collectibleShock,new Vector3(Random.Range(-0.320f,0.320f),-1.950f,zFactor + 5),Quaternion.Euler(0,180,0)) as GameObject;
						temp5.transform.parent = GamePlayObj.transform;
						zFactor += Random.Range(1.5f,2);
					}
					else if(randIndex == 2){
						temp5 = Instantiate(collectibleShield,new Vector3(Random.Range(-0.320f,0.320f),-1.950f,zFactor + 5),Quaternion.Euler(0,180,0)) as GameObject;
						temp5.transform.parent = GamePlayObj.transform;
						zFactor += Random.Range(1.5f,2);
					}
				}
				// Gives 1, 2 or 3. A 1 spawns zombie1 and returns with no tree, a 2 spawns zombie2
				// and then rolls for a tree, and a 3 spawns no zombie and only rolls for a tree.
				int tempRand = Random.Range(1,4);
				if(tempRand == 1){
					temp5 = Instantiate(zombie1,new Vector3(Random.Range(-0.320f,0.320f),-1.950f,(zFactor+5)),Quaternion.Euler(0,180,0)) as GameObject;
					temp5.transform.parent = GamePlayObj.transform;
					zFactor += Random.Range(1.5f,2);
					return;
				}
				else if(tempRand == 2){
					temp5 = Instantiate(zombie2,new Vector3(Random.Range(-0.320f,0.320f),-1.960f,(zFactor+5)),Quaternion.Euler(0,180,0)) as GameObject;
					temp5.transform.parent = GamePlayObj.transform;
					zFactor += Random.Range(1.5f,2);
				}
				else if(tempRand != 3)
					return;
				// Gives 1 to 4, and only a 2 places a tree, so the chance is 1 in 4. Trees stay
				// within ±0.27 in x, narrower than the ±0.32 used for zombies.
				int tempRandV3 = Random.Range(1,5);
					if(tempRandV3 == 2){
						temp5 = Instantiate(TreeObstacle,new Vector3(Random.Range(-0.270f,0.270f),-1.960f,(zFactor+5)),Quaternion.Euler(0,45,0)) as GameObject;
						temp5.transform.parent = GamePlayObj.transform;
						zFactor += Random.Range(1.5f,2);
					}
			}
		}
	}
	/// <summary>
	/// Coroutine that fires count bullets 0.1 s apart with the muzzle flash on, then turns the
	/// flash off. The tag tells the bullet which gun fired it. Guns 2 and 4 spend one ammo per
	/// bullet, so a gun 4 tap (count 2) spends two. Because it uses scaled time, a pause holds a
	/// burst mid-way.
	/// </summary>
	public virtual IEnumerator fireBullet (int count) {
		GameObject temp = null;
		for(int i = 0; i < count; i ++){
			muzzleFlash.SetActive(true);
			temp = Instantiate(bullet,gunPoint.transform.position,Quaternion.identity) as GameObject;
			temp.gameObject.name = "bullet";
			if(selectedGun == 1){
				temp.gameObject.tag = "SimpleGun";
				if(PlayerPrefs.GetInt("isSound") == 1)
					audio.PlayOneShot(firstSimpleGunShot);
			}
			else if(selectedGun == 2){
				temp.transform.tag = "ShotGun";
				PlayerPrefs.SetInt("gun2Bullet",PlayerPrefs.GetInt("gun2Bullet")-1);
				if(PlayerPrefs.GetInt("isSound") == 1)
					audio.PlayOneShot(SecondShootGunShot);
			}
			else if(selectedGun == 3){
				temp.transform.tag = "MachineGun";
			}
			else if(selectedGun == 4){
				temp.transform.tag = "Ak47Gun";
				PlayerPrefs.SetInt("gun4Bullet",PlayerPrefs.GetInt("gun4Bullet")-1);
				if(PlayerPrefs.GetInt("isSound") == 1)
					audio.PlayOneShot(forthAK47GunShot);
			}
			yield return new WaitForSeconds(0.1f);
		}
		muzzleFlash.SetActive(false);
	}
	/// <summary>
	/// Held-fire path for gun 3: it fires one bullet only while the gate is open and ammo is above
	/// 0, spends one ammo, and myDelay reopens the gate 0.1 s later.
	/// </summary>
	public virtual void fireBullet3 (){
		if(delay && PlayerPrefs.GetInt("gun3Bullet") > 0){
			muzzleFlash.SetActive(true);
			if(PlayerPrefs.GetInt("isSound") == 1)
				audio.PlayOneShot(thirdM4GunShot);
			delay = false;
			GameObject temp = Instantiate(bullet,gunPoint.transform.position,Quaternion.identity) as GameObject;
			temp.gameObject.name = "bullet";
			temp.transform.tag = "MachineGun";
			PlayerPrefs.SetInt("gun3Bullet",PlayerPrefs.GetInt("gun3Bullet")-1);
			StartCoroutine(myDelay());
		}
	}
	/// <summary>
	/// Reopens the machine-gun gate and clears the flash after 0.1 s of scaled time.
	/// </summary>
	public virtual IEnumerator myDelay (){
		yield return  new WaitForSeconds(0.1f);
		delay = true;
		muzzleFlash.SetActive(false);
	}
	/// <summary>
	/// Applies steering for the current mode, then handles wall contact and tire trails. Tilt adds
	/// acceleration.x/15 to xFactor each frame and lerps the car toward it. Buttons move carXpos
	/// 0.03 a frame and roll 1 degree a frame while an arrow is held; releasing sets changeAngle so
	/// the roll eases back.
	/// </summary>
	public virtual void carControlMode (){
							switch(myControlMode){
							case controlMode.tild :
								// SmoothStep at 0.22 gives a factor of about 0.124. At 60 fps,
								// Time.smoothDeltaTime*25 is about 0.42, so the car covers about
								// 5% of the gap to the target each frame.
								smoothTime = Mathf.SmoothStep(0, Time.smoothDeltaTime*25, 0.22f);
								carXpos = Input.acceleration.x/15;
									if(carXpos > 0){
										if(xFactor <= 0.40f)
											xFactor += carXpos;
										else{
											xFactor = 0.40f;
											changeAngle = true;
										}
									}
									else{
										if(xFactor >= -0.40f)
											xFactor += carXpos;
										else{
											xFactor = -0.40f;
											changeAngle = true;
										}
									}
								transform.localPosition = Vector3.Lerp(new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z),new Vector3(xFactor,transform.localPosition.y,transform.localPosition.z), smoothTime);
								// Tilt roll builds by acceleration.x*8 per frame and is applied
								// with its sign flipped; near zero it turns on recentering.
								carZangle += Input.acceleration.x*8;
								if(carZangle < 0.2f && carZangle > -0.2f)
									changeAngle = true;
								if(carZangle >= 3f)
										carZangle = 3f;
								if(carZangle <= -3f)
										carZangle =- 3f;
								carBody.transform.eulerAngles = new Vector3(0, 0,-carZangle);
							break;
							case controlMode.joyStick :
															
							break;
							case controlMode.button :
								// Same formula as tilt with a factor of 15: about 0.031 of the gap
								// per frame at 60 fps, so button steering is slower.
								smoothTime = Mathf.SmoothStep(0, Time.smoothDeltaTime*15, 0.22f);
								if(Input.GetKey(KeyCode.LeftArrow)){
									carXpos -= 0.030f;
									carZangle += 1f;
									if(carZangle >= 3f)
										carZangle = 3f;
								}
								else if(Input.GetKey(KeyCode.RightArrow)){
									carXpos += 0.030f;
									carZangle -= 1f;
										if(carZangle <= -3f)
											carZangle =- 3f;
								}
								else{
									changeAngle = true;
								}
								if(carXpos > 0.4f)
									carXpos = 0.4f;
								if(carXpos < -0.4f)
									carXpos = -0.4f;
								transform.localPosition = Vector3.Lerp(new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z),new Vector3(carXpos,y,transform.localPosition.z), smoothTime);
								carBody.transform.eulerAngles = new Vector3(0, 0,carZangle);
							break;
						}
						
						// Past ±0.37 the car is scraping the wall: sparks show, x jitters by up to
						// 0.003, x is pushed back to 0.39 beyond 0.4, and health drops 0.005 a
						// frame unless shielded. The shield return also skips the left-side and
						// trail checks for that frame.
						if(transform.localPosition.x > 0.37f ){
							rightSpark.SetActive(true);
							transform.localPosition = new Vector3(transform.localPosition.x + Random.Range(-0.003f,0.003f),transform.localPosition.y,transform.localPosition.z);
							if(transform.localPosition.x > 0.4f)
								transform.localPosition = new Vector3(0.39f,transform.localPosition.y,transform.localPosition.z);
							if(anchor.isShield)
								return;
							HelthManagment(0.005f);
						}
						else{
							rightSpark.SetActive(false);
						}
						if(transform.localPosition.x < -0.37f ){
							leftSpark.SetActive(true);
							transform.localPosition = new Vector3(transform.localPosition.x + Random.Range(-0.003f,0.003f),transform.localPosition.y,transform.localPosition.z);
							if(transform.localPosition.x < -0.4f)
								transform.localPosition = new Vector3(-0.39f,transform.localPosition.y,transform.localPosition.z);
							if(anchor.isShield)
								return;
							HelthManagment(0.005f);
						}
						else{
							leftSpark.SetActive(false);
						}

						// Skid trails show while the roll is at least 2 degrees either way.
						if(carZangle >= 2f || carZangle <= -2f){
							leftTrail.SetActive(true);
							rightTrail.SetActive(true);
						}
						else{
							leftTrail.SetActive(false);
							rightTrail.SetActive(false);
						}
	}
	/// <summary>
	/// The speed builds by 0.03 each frame until it is capped at 0.3; while the camera marks the
	/// scene as stopped it falls by 0.18 each frame, down to 0.
	/// </summary>
	public virtual void carSpeedCalculation (){
						if(carCameraScript.isStopEnvi == false)
							speedTimer += 0.030f;
						else
							speedTimer = Mathf.Max(speedTimer - 0.18f, 0);
						if(speedTimer < 0.3f){
							transform.Translate(0,0,speedTimer/10);
						}
						else{
							// Past the cap the divisor shrinks by 0.001 each frame, so the step
							// 0.3/increaseFactor keeps rising. Example: with the divisor at 10 the
							// step is 0.03; after 5000 frames the divisor is 5 and the step is
							// 0.06. It stops at 2 (0.15), so bullets (0.2 a frame) still outrun the car.
							increaseFactor = Mathf.Max(increaseFactor - 0.001f, 2);
							speedTimer = 0.3f;
							isStartGame = false;
							transform.Translate(0,0,speedTimer/increaseFactor);
						}
	}
	/// <summary>
	/// Mouse counterpart for the tutorial buttons, raycasting from Camera.main rather than myCam
	/// and matching "Tutorial" names. In tutorial mode a shoot click unpauses and moves to the
	/// left-kick step. The left kick moves on to the right kick in disableAnimationLeft, and the
	/// right kick ends the tutorial in disableAnimationRight.
	/// </summary>
	public virtual void shootButton (){
						if(Camera.main==null)
							return;
						
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						RaycastHit hit = new RaycastHit();
						if(Physics.Raycast(ray,out hit,100)){
							if(hit.transform.gameObject.name == "TutorialShoot"){
								if(Input.GetMouseButtonDown(0)){
									if(PlayerPrefs.GetInt("istutorialMode") == 1){
										Debug.Log("Shoot Click");
										if(Time.timeScale == 0){
											Time.timeScale = 1;
											PlayerPrefs.SetInt("isPause",0);
										}
										welComeText.enabled = true;
										tutorialtext.text = "Tap for left kick";
										tutorialShoot.SetActive(false);
										tutorialLeftKick.SetActive(true);
									}
									// Guns 1 and 2 fire one bullet and gun 4 fires two; this path
									// does not check ammo first.
									if(selectedGun == 1 || selectedGun == 2)
										StartCoroutine(fireBullet(1));
									if(selectedGun == 4)
										StartCoroutine(fireBullet(2));
									animator.SetBool("isShoot",true);
									animator.SetBool("isLeftKick",false);
									animator.SetBool("isRightKick",false);
									StartCoroutine(disableAnimationShoot());
								}
								if(Input.GetMouseButton(0) && selectedGun == 3){
									fireBullet3();
								}
							}
							if(hit.transform.gameObject.name == "TutorialLeftKick"){
								if(Input.GetMouseButtonDown(0)){
									LeftKickObj.SetActive(false);
									animator.SetBool("isLeftKick",true);
									animator.SetBool("isShoot",false);
									animator.SetBool("isRightKick",false);
									StartCoroutine(disableAnimationLeft());
								}
							}
							if(hit.transform.gameObject.name == "TutorialRightKick"){
								if(Input.GetMouseButtonDown(0)){
									RightKickObj.SetActive(false);
									animator.SetBool("isRightKick",true);
									animator.SetBool("isLeftKick",false);
									animator.SetBool("isShoot",false);
									StartCoroutine(disableAnimationRight());
								}
							}
						}
	}
	/// <summary>
	/// After 0.5 s it clears the kick flag, swaps the tutorial prompt to the right kick, and shows
	/// the left kick button again if "lid" is still 1.
	/// </summary>
	public virtual IEnumerator disableAnimationLeft (){
		Debug.Log("One Click");
		yield return  new WaitForSeconds(0.5f);
		animator.SetBool("isLeftKick",false);
		if(PlayerPrefs.GetInt("istutorialMode") == 1){
			tutorialLeftKick.SetActive(false);
			tutorialRightKick.SetActive(true);
			tutorialtext.text = "Tap for right kick";
		}
		if(PlayerPrefs.GetInt("lid") == 1)
			LeftKickObj.SetActive(true);
	}
	/// <summary>
	/// After 0.5 s it clears the kick flag. In tutorial mode it ends the tutorial: it marks the
	/// story done, stops the tutorial timer, clears the flag so Generation and steering start, and
	/// restores the fire button and dust.
	/// </summary>
	public virtual IEnumerator disableAnimationRight (){
		yield return  new WaitForSeconds(0.5f);
		animator.SetBool("isRightKick",false);
		if(PlayerPrefs.GetInt("istutorialMode") == 1){
			tutorialRightKick.SetActive(false);
			tutorialmode.enabled = false;
			tutorialtext.enabled = false;
			if(objStoryScript != null)
				objStoryScript.isDone = true;
			if(tutorialmode != null){
				tutorialmode.tutorialModeTimer = 0;
				tutorialmode.cancelTimer();
			}
			Debug.LogError("Story Finish");
			PlayerPrefs.SetInt("istutorialMode",0);
			// Moves the spawn cursor to the car so the first spawns appear 5 units ahead rather
			// than trailing from wherever zFactor was left.
			zFactor = transform.localPosition.z;
			anchor.powerUpsED();
			fireButton.SetActive(true);
			leftDust.SetActive(true);
			rightDust.SetActive(true);
		}
		if(PlayerPrefs.GetInt("rid") == 1)
			RightKickObj.SetActive(true);
	}
	/// <summary>
	/// Clears isShoot after a zero-length wait, so the flag stays up for about one frame and acts
	/// as a trigger for the shoot animation.
	/// </summary>
	public virtual IEnumerator disableAnimationShoot (){
		yield return  new WaitForSeconds(0);
		animator.SetBool("isShoot",false);
	}
	/// <summary>
	/// Places two copies of the road prefab end to end at z 0 and 22.94, the spacing that Update's
	/// leapfrogging assumes. Each copy needs at least four children, with randomizers on children 2
	/// and 3.
	/// </summary>
	public virtual void pathObstacleGen (){
		path1 = Instantiate(pathPrefab1,new Vector3(0,0,0),Quaternion.identity)as GameObject;
		path2 = Instantiate(pathPrefab1,new Vector3(0,0,22.94f),Quaternion.identity)as GameObject;
		randObsManagScript3path1 = path1.transform.GetChild(2).transform.GetComponent(typeof(RandomObsManagment)) as RandomObsManagment;
		randObsManagScript4path1 = path1.transform.GetChild(3).transform.GetComponent(typeof(RandomObsManagment)) as RandomObsManagment;
		
		randObsManagScript3path2 = path2.transform.GetChild(2).transform.GetComponent(typeof(RandomObsManagment)) as RandomObsManagment;
		randObsManagScript4path2 = path2.transform.GetChild(3).transform.GetComponent(typeof(RandomObsManagment)) as RandomObsManagment;
	}
	/// <summary>
	/// Spin in degrees per frame is speedTimer*120, for example 36 degrees a frame at the 0.3 cap.
	/// </summary>
	public virtual void carTireRotation (){
		FRTire.transform.Rotate(speedTimer*120,0,0);
		FLTire.transform.Rotate(speedTimer*120,0,0);
		RRTire.transform.Rotate(speedTimer*120,0,0);
		RLTire.transform.Rotate(speedTimer*120,0,0);
	}
	/// <summary>
	/// Subtracts damage and sets the HUD by threshold. Below 0 it clears the warning and runs game
	/// over once: kills are added to "totalCoins", the "gameOver" flag is set, and the anchor and
	/// camera are told. From 0 up to 0.2 it shows the warning and blood sprite; at 0.2 or more it
	/// hides both. The below-zero branch leaves the blood sprite as it was.
	/// </summary>
	public virtual void HelthManagment (float damage){
					myHealth -= damage;
					if(myHealth < 0){
						lowHealthIndicator.text = string.Empty;
						if(callOnce){
							PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + totalKillCount);
							PlayerPrefs.SetInt("gameOver",1);
							anchor.GameOverFun();
							carCameraScript.isGameOver = 1;
							callOnce = false;
						}
					}
					else if(myHealth < 0.2f){
						lowHealthIndicator.text = "Health is too low !";
						bloodSprite.enabled = true;
					}
					else{
						lowHealthIndicator.text = string.Empty;
						bloodSprite.enabled = false;
					}
	}
	/// <summary>
	/// Touch steering steps 0.02 per frame, slower than the 0.03 for arrow keys; carControlMode's
	/// button case clamps carXpos to ±0.4 afterwards.
	/// </summary>
	public virtual void onTouchAction_Over_Left (){
								smoothTime = Mathf.SmoothStep(0, Time.smoothDeltaTime*15, 0.22f);
									carXpos -= 0.02f;
									carZangle += 1f;
									if(carZangle >= 3f)
										carZangle = 3f;
	}
	public virtual void onTouchAction_Over_Right (){
								smoothTime = Mathf.SmoothStep(0, Time.smoothDeltaTime*15, 0.22f);
									carXpos += 0.02f;
									carZangle -= 1f;
										if(carZangle <= -3f)
											carZangle =- 3f;
	}
	/// <summary>
	/// Eases the roll toward zero by 0.2 a frame and turns recentering off once it is inside ±0.2.
	/// Example: from 3 it takes 15 frames to reach about 0.
	/// </summary>
	public virtual void suspensionSetUp (){
		if(carZangle >= 0.2f || carZangle <= -0.2f){
			if(carZangle > 0){
				carZangle -= 0.2f;
			}
			else{
				carZangle += 0.2f;
			}	
		}
		else{
			changeAngle = false;
		}
	}
	/// <summary>
	/// Shows only the model matching gunType 1 to 4; any other value changes nothing.
	/// </summary>
	public virtual void GunSelection (int gunType){
		switch(gunType){
			case 1 :
				simpleGun.SetActive(true);
				shotGun.SetActive(false);
				MachineGun.SetActive(false);
				Ak47Gun.SetActive(false);
			break;
			case 2 :
				simpleGun.SetActive(false);
				shotGun.SetActive(true);
				MachineGun.SetActive(false);
				Ak47Gun.SetActive(false);
			break;
			case 3 :
				simpleGun.SetActive(false);
				shotGun.SetActive(false);
				MachineGun.SetActive(true);
				Ak47Gun.SetActive(false);
			break;
			case 4 :
				simpleGun.SetActive(false);
				shotGun.SetActive(false);
				MachineGun.SetActive(false);
				Ak47Gun.SetActive(true);
			break;
		}
	}
	/// <summary>
	/// Counts down once per frame from 11. The patch shows at 10, hides at 6, shows at 4 and hides
	/// at 1, which gives two short flashes over about ten frames.
	/// </summary>
	public virtual void bloodEffectFun (){
		if(bloodTimer > 0){
			bloodTimer--;
			switch((int)bloodTimer){
				case 10 :
					bloodPatch.SetActive(true);
				break;
				case 6:
					bloodPatch.SetActive(false);
				break;
				case 4 :
					bloodPatch.SetActive(true);
				break;
				case 1:
					bloodPatch.SetActive(false);
				break;
			}
		}
	}
	/// <summary>
	/// Update hides these kick buttons again on every frame where "lid" or "rid" is not 1.
	/// </summary>
	public virtual void EnableLeftKick (){
		LeftKickObj.SetActive(true);
	}
	public virtual void EnableRightKick (){
		RightKickObj.SetActive(true);
	}
	public virtual void DisableLeftKick (){
		LeftKickObj.SetActive(false);
	}
	public virtual void DisableRightKick (){
		RightKickObj.SetActive(false);
	}
	/// <summary>
	/// Looks up the object named "StoryScript" and its component by type name, then starts its
	/// zombie groups. Update waits for this object's isDone before moving the car.
	/// </summary>
	public virtual void StartStory (){
		objStoryScript = GameObject.Find("StoryScript").GetComponent("StoryScript") as StoryScript;
		objStoryScript.InitZombiesGroup();
	}
}
