using UnityEngine;

[System.Serializable]
public class enemyComtrol : MonoBehaviour 
{
	
	//this boolean is used if the zombie is in climbing action
	public bool isClimb		= false;											
	public Animator animator;
	public float xDistForClimb;
	public int myHelth;

	//these two floats are used to slightly increase the throw-in distance and change of the zombie when it gets hited by car
	public float yFactor;										
	public float zFactor;
	
	//to get the reference of the cars transform property
	public GameObject car;
	
	//to get the reference of the cars CarControleScript property
	public CarControleScript ObjCarControleScript;
	
	//this int contains the wheel-side-push details
	public int hitPoint;
	
	//this boolean is used to start the animator after game was resumed
	public bool isOnceCall	= false;
	
	public int multiPlier	= 1;

	//blood animation prefab and its reference
	public GameObject sparkParticle;
	public GameObject temp;

	//to get the location of zombie with respect to main camera
	public Vector3 screenPos;
	
	//to get the reference of main camera
	public Camera myCam;

	//reference for the UI control object
	public GameObject anchor;	
	
	//to get the reference of audioclips
	public AudioClip zombieDie;				
	public AudioClip zombieHited;

	//to get the references of scripts
	public UIControl UIControleScript;
	public ZombieLerp zombieLerpScript;

	//blood related animations
	public GameObject zombie2BloodHit;										
	public GameObject zombie1BloodSplat;
	public GameObject zombie2BloodSplat;
	public GameObject zombie3BloodSplat;

	//shadows at zombie feet are referenced here , needs to be hide when the zombie get killed
	public GameObject zombie1Shadow;
	public GameObject zombie2Shadow;

	//these two game objects referes to blood animation of zombie 3 when it gets hited by first and second kick of car
	public GameObject zombie3FirstKick;
	public GameObject zombie3SecKick;

	public virtual void Start () 
	{
		// -1 means the car has not hit this zombie; OnTriggerEnter sets 0, 1 or 2 on a car hit,
		// and Update then plays the matching throw instead of the chase and climb logic.
		hitPoint	= -1;																
		isOnceCall	= false;															
		
		//assigns a reference of the main car's component to this class
		car = GameObject.Find("Car");
		ObjCarControleScript = (CarControleScript) car.transform.GetComponent (typeof(CarControleScript));
		
		//assigns the animator component to this class, this will be used to stop and reinitilize the animator according to game state
		animator = (Animator) transform.GetComponent (typeof(Animator));
		zombieLerpScript = (ZombieLerp) transform.gameObject.GetComponent (typeof(ZombieLerp));

		isClimb = false;
		
		//initilizes the value of xdistance for climbing used for zombie with respect to the car
		//it is later in the update() used to check weather the zombie is in climbing state
		if(gameObject.tag == "Zombie1")
		{
			// Zombie1 gets no climb distance or health here, because it never climbs and dies to a
			// single bullet or car hit.
			zombie1BloodSplat	= transform.FindChild("BloodSplat").transform.gameObject;
			zombie1Shadow		= gameObject.transform.FindChild("Shadow").transform.gameObject;
		}

		else if(gameObject.tag == "Zombie2")
		{
			xDistForClimb		= 0.35f;
			myHelth				= 2;

			zombie2BloodHit		= transform.FindChild("CFXM2_BloodForZombiHit").gameObject;
			zombie2BloodSplat	= transform.FindChild("BloodSplat").transform.gameObject;

			zombie2Shadow = gameObject.transform.FindChild("Shadow").transform.gameObject;
		}
		
		else if(gameObject.tag == "Zombie3")
		{
			xDistForClimb		= 2;
			myHelth				= 3;

			zombie3BloodSplat	= transform.FindChild("BloodSplat").transform.gameObject;
			
			zombie3FirstKick	= transform.FindChild("CFXM2_BloodForZombiHit2").gameObject;
			zombie3SecKick		= transform.FindChild("CFXM2_BloodForZombiHit1").gameObject;
		}
		yFactor		= 0.018f;
		zFactor		= -0.03f;
		// This finds the object named "MainCamera" by name and reads its camera component for the
		// viewport projection.
		myCam = GameObject.Find("MainCamera").camera;
		
		//assigning the UI control gameobject
		anchor = GameObject.Find("UIControl");
		
		//assigning UIcontrol script within this script to access the shield and double kill state
		UIControleScript = (UIControl) anchor.transform.GetComponent (typeof(UIControl));
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// The isPause value works as a shared game state: 1 freezes this zombie, 0 lets it run,
		// and any other value falls through and runs as normal.
		int GameState	= PlayerPrefs.GetInt("isPause");
		
		if(GameState == 0)
		{
			if(isOnceCall)
			{
				animator.enabled	= true;
				isOnceCall			= false;
			}
		}

		else if(GameState == 1)
		{
			// Pausing disables the animator and sets isOnceCall, so only the first unpaused frame
			// after a pause turns the animator back on instead of doing it every frame.
			animator.enabled	= false;
			isOnceCall			= true;
			return;
		}
		
		//this zombie follows the car all time, only after game over it becomes stationary
		//PlayerPrefs is a one to one message passing technique between scripts, I have used it throwout the project
		if(PlayerPrefs.GetInt("gameOver") == 1)
		return;

		ZombieRun();

		// Middle hit: the zombie is thrown up and back. yFactor starts at 0.018 and loses 0.0008
		// each frame, so it is still rising for 22 frames (0.0004 on the 23rd) and then falls.
		// zFactor starts at -0.03 and gains 0.001 each frame, so the backward push fades to zero
		// after 30 frames.
		if(hitPoint == 0)
		{
			//throws zombie in y-axis and z axis, y-axis throw is lesser
			transform.Translate(0, yFactor , zFactor);
			
			//decreases the y axis momentum for the throw of the zombie
			yFactor -= 0.0008f;	
			
			//increases the z axis momentum for the throw of the zombie
			zFactor += 0.001f;
		}

		else if(hitPoint == 1)
		{
			// Hit on the left of the car: the zombie drifts right by 0.008 per frame and back by
			// 0.015, with the same falling yFactor arc as the middle hit.
			transform.Translate(0.008f, yFactor,-0.015f);
			yFactor -= 0.0008f;
			
			if(gameObject.tag == "Zombie1"){}
			
			else if(gameObject.tag == "Zombie2")
			animator.SetBool ("isZombie2Death", true);
		}

		else if(hitPoint == 2)
		{
			// Mirror of the left hit: the zombie drifts left by 0.008 per frame.
			transform.Translate(-0.008f, yFactor,-0.015f);
			yFactor -= 0.0008f;
			
			if(gameObject.tag == "Zombie1"){}
			
			else if(gameObject.tag == "Zombie2")
			animator.SetBool ("isZombie2Death", true);
		}
		else
		{
			// A zombie more than 0.3 behind the car on z can no longer reach it, so it is removed.
			if(transform.localPosition.z - car.transform.localPosition.z < -0.3f)
			Destroy(gameObject);
			
			//this condition is met when the zombie has not hit the car yet
			//in this case, zombie must follow the cars z position
			if( Mathf.Abs(transform.localPosition.z - car.transform.localPosition.z) < 0.1f )
			{
				//this condition is met when the zombie is in both z-x axis distance
				//as well as the x distance is till limit penetration point to jump and climb
				if( Mathf.Abs(transform.localPosition.x - car.transform.localPosition.x) <= xDistForClimb && !UIControleScript.isShield)
				{
					// The "lid" and "rid" PlayerPrefs flags each hold one roof slot. A value of 1
					// blocks any other zombie from climbing that side until the climbed zombie
					// dies and sets the flag back to 0.
					if( transform.localPosition.x < car.transform.localPosition.x 
					&& isClimb == false
					&& PlayerPrefs.GetInt("lid") == 0 )
					{
						if(gameObject.tag == "Zombie1"){}

						else if(gameObject.tag == "Zombie2")
						{
							isClimb = true;
							animator.SetBool ("isZombie2Jump", true);	// animates the zombie2 jump
							zombieLerpScript.enabled = true;			// enables the middle man
							zombieLerpScript.lerpPosition = 1;			// side on which the zombie should land using middle man
							PlayerPrefs.SetInt ("lid", 1);
							animator.SetBool ("isZombie2Fight", true);	// after the climb he starts to fight with constant idle animation
							// Once the tag is "Climbed", OnTriggerEnter routes this zombie to the
							// kick branches, and the Zombie1 and Zombie2 checks for bullets, car
							// hits and running no longer match.
							gameObject.tag = "Climbed";					//zombie is on car's roof, its death will no longer be reflected into gameover sequence of the main car									
							gameObject.layer = 11;						// increasing rendering priority by placing on 11 layer which remain focused over the background
							animator.speed = 1;							
						}

						else if(gameObject.tag == "Zombie3")
						{
							isClimb = true;
							animator.SetBool ("isZombie3Jump", true);
							zombieLerpScript.enabled = true;
							zombieLerpScript.lerpPosition = 1;
							PlayerPrefs.SetInt ("lid", 1);
							animator.SetBool ("isZombie3Fight", true);
							gameObject.tag = "Climbed";
							gameObject.layer = 11;
						}
					}
					
					// Right side climb: localScale.z is negated so the zombie faces the car from
					// the other side, and lerpPosition 2 makes ZombieLerp land it on the right.
					if( transform.localPosition.x > car.transform.localPosition.x 
					&& isClimb == false
					&& PlayerPrefs.GetInt("rid") == 0 )
					{
						if(gameObject.tag == "Zombie1"){}

						else if(gameObject.tag == "Zombie2")
						{
							transform.localRotation	= Quaternion.Euler(0,0,0);
							transform.localScale	= new Vector3(	transform.localScale.x,
																	transform.localScale.y	,
																	-transform.localScale.z	);
							animator.SetBool ("isZombie2Jump", true);
							isClimb = true;
							zombieLerpScript.enabled = true;
							zombieLerpScript.lerpPosition = 2;
							PlayerPrefs.SetInt ("rid", 1);
							animator.SetBool ("isZombie2Fight", true);
							gameObject.tag = "Climbed";
							gameObject.layer = 11;
							animator.speed = 1;
						}

						else if(gameObject.tag == "Zombie3")
						{
							// Zombie3 on the right is turned 90 degrees on y before mirroring. The
							// left climb keeps its spawn rotation.
							transform.localRotation	= Quaternion.Euler(0,90,0);
							transform.localScale	= new Vector3	(	transform.localScale.x,
																	transform.localScale.y	,
																	-transform.localScale.z	);
							
							animator.SetBool ("isZombie3Jump", true);
							isClimb = true;
							zombieLerpScript.enabled = true;
							zombieLerpScript.lerpPosition = 2;
							PlayerPrefs.SetInt ("rid", 1);
							animator.SetBool ("isZombie3Fight", true);
							gameObject.tag = "Climbed";
							gameObject.layer = 11;
						}
					}
				}
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider coll) 
	{
		if(gameObject.tag == "Climbed")
		{
			// The kick branches match on the spawned instance name "zombie2(Clone)" or
			// "zombie3(Clone)" and not on the tag, because the tag is already "Climbed" by now.
			if(coll.gameObject.name == "LeftLeg" && gameObject.name == "zombie2(Clone)")
			{
				// Zombie2 starts with 2 health: the first kick leaves 1 and plays the hit spark,
				// the second kick leaves 0 and kills it. The kill tags it "HIted", so no further
				// kick in its 0.4 seconds reaches these branches again.
				myHelth--;
				
				if(myHelth == 1)
				{
					zombie2BloodHit.SetActive(true);										//blood spark animation is shown
					Destroy(zombie2BloodHit, 0.3f);											//the blood spark animation is destroyed after 0.3f
					audio.PlayOneShot(zombieHited);											//audioshot for blood spark if played
				}
					
				else if(myHelth == 0)
				{
					gameObject.tag = "HIted";
					// The left slot is freed first so another zombie can climb on the left while
					// this one is dying.
					PlayerPrefs.SetInt("lid", 0);											
					// The 0.4 second delay lets the hit animation and death sound play before the
					// object is removed.
					Destroy(gameObject, 0.4f);												//zombie gameobject is removed from scene with 0.4f delay		
					animator.SetBool("isZombie2Hited", true);								//hit aniamtion on zombie is instantiated
					zombieLerpScript.enabled = false;										//zombie left and right middle man scipts is ended
					zombie2BloodSplat.SetActive(true);										//zombie blood splat
					Destroy(zombie2BloodSplat, 0.3f);										//zombie blood splat animation is destroyed after .3f
					audio.PlayOneShot(zombieDie);											//zombie death audioshot is played
					
					// Viewport coordinates run from 0 to 1 across the screen. The spawned score
					// label is placed at that point so it shows over the zombie.
					screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);		//get the cordinates of zombie position wrt main camera
					
					temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;	//instantiate the blood spark animation into scene
					
					// Points per kill are 1 for Zombie1, 2 for Zombie2 and 3 for Zombie3. is2X
					// doubles them, so a Zombie2 kick kill adds 4 instead of 2. The label shows
					// the same number that is added.
					if(UIControleScript.is2X)																// checks weather the player has purchased double kill powerup
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*4";		
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 4;		//score gets double in case of double x
					}
					
					else																					//if not purchased double kill
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 2;
					}
				}
				
				else
				{
					PlayerPrefs.SetInt("lid", 0);
					Destroy(gameObject, 0.4f);
					audio.PlayOneShot(zombieDie);
					animator.SetBool("isZombie2Hited", true);
					zombieLerpScript.enabled = false;
					zombie2BloodSplat.SetActive(true);
					Destroy(zombie2BloodSplat, 0.3f);
					
					screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
					temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
					
					if(UIControleScript.is2X)
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*4";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 4;
					}
					else
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 2;
					}
				}
			}
			
			if(coll.gameObject.name == "RightLeg" && gameObject.name == "zombie2(Clone)")
			{
				myHelth--;
				
				if(myHelth == 1)
				{
					zombie2BloodHit.SetActive(true);
					Destroy(zombie2BloodHit, 0.3f);
					audio.PlayOneShot(zombieHited);
				}
					
				else if(myHelth == 0)
				{
					gameObject.tag = "HIted";
					PlayerPrefs.SetInt("rid", 0);
					Destroy(gameObject, 0.4f);
					audio.PlayOneShot(zombieDie);
					animator.SetBool("isZombie2Hited", true);
					zombieLerpScript.enabled = false;
					zombie2BloodSplat.SetActive(true);
					Destroy(zombie2BloodSplat, 0.3f);
					
					screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
					temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
					
					if(UIControleScript.is2X)
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*4";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 4;
					}
					else
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 2;
					}
				}
				
				else
				{
					PlayerPrefs.SetInt("rid", 0);
					Destroy(gameObject, 0.4f);
					audio.PlayOneShot(zombieDie);
					animator.SetBool("isZombie2Hited", true);
					zombieLerpScript.enabled = false;
					zombie2BloodSplat.SetActive(true);
					Destroy(zombie2BloodSplat, 0.3f);
					
					screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
					temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
					
					if(UIControleScript.is2X)
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*4";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 4;
					}
					else
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 2;
					}
				}
			}
			
			// Zombie3 starts with 3 health: the first kick plays zombie3FirstKick, the second
			// plays zombie3SecKick, and the third kills it.
			if(coll.gameObject.name == "LeftLeg" && gameObject.name == "zombie3(Clone)")
			{
				myHelth--;
				
				if(myHelth == 2)
				{
					zombie3FirstKick.SetActive(true);
					Destroy(zombie3FirstKick, 0.3f);
					audio.PlayOneShot(zombieHited);
				}
					
				else if(myHelth == 1)
				{
					zombie3SecKick.SetActive(true);
					Destroy(zombie3SecKick, 0.3f);
					audio.PlayOneShot(zombieHited);
				}

				else if(myHelth == 0)
				{
					gameObject.tag = "HIted";
					PlayerPrefs.SetInt("lid", 0);
					audio.PlayOneShot(zombieDie);
					animator.SetBool("isZombie3Hited", true);
					zombieLerpScript.enabled = false;
					zombie3BloodSplat.SetActive(true);
					
					screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
					temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
					
					if(UIControleScript.is2X)
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*6";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 6;
					}
					else
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*3";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 3;
					}
					
					Destroy(gameObject, 0.4f);
				}
				
				else
				{
					PlayerPrefs.SetInt("lid", 0);
					audio.PlayOneShot(zombieDie);
					animator.SetBool("isZombie3Hited", true);
					zombieLerpScript.enabled = false;
					zombie3BloodSplat.SetActive(true);
					
					screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
					temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
					
					if(UIControleScript.is2X)
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*6";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 6;
					}
					else
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*3";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 3;
					}
					
					Destroy(gameObject, 0.4f);
				}
			}
			
			if(coll.gameObject.name == "RightLeg" && gameObject.name == "zombie3(Clone)")
			{
				myHelth--;
				
				if(myHelth == 2)
				{
					zombie3FirstKick.SetActive(true);
					Destroy(zombie3FirstKick, 0.3f);
					audio.PlayOneShot(zombieHited);
				}
					
				else if(myHelth == 1)
				{
					zombie3SecKick.SetActive(true);
					Destroy(zombie3SecKick, 0.3f);
					audio.PlayOneShot(zombieHited);
				}
					
				else if(myHelth == 0)
				{
					gameObject.tag = "HIted";
					PlayerPrefs.SetInt("rid", 0);
					audio.PlayOneShot(zombieDie);
					animator.SetBool("isZombie3Hited", true);
					zombieLerpScript.enabled = false;
					zombie3BloodSplat.SetActive(true);
					
					//this script is used to disable this script so that the zombie does not get called while it is about to disappear
					((enemyComtrol)(transform.GetComponent(typeof(enemyComtrol)))).enabled = false;
					screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
					temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
					
					if(UIControleScript.is2X)
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*6";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 6;
					}
					else
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*3";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 3;
					}
					
					Destroy(gameObject, 0.4f);
				}
				
				else
				{
					PlayerPrefs.SetInt("rid", 0);
					audio.PlayOneShot(zombieDie);
					animator.SetBool("isZombie3Hited", true);
					zombieLerpScript.enabled = false;
					zombie3BloodSplat.SetActive(true);
					((enemyComtrol)(transform.GetComponent(typeof(enemyComtrol)))).enabled = false;
					
					screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
					temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
					
					if(UIControleScript.is2X)
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*6";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 6;
					}
					else
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*3";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 3;
					}
					
					Destroy(gameObject, 0.4f);
				}
			}
		}

		//gets the bullet collision with zombie, the way to reference a bullet is with its name itself, I have named the bullet while instantiating at GunControl script
		if(coll.gameObject.name == "bullet")
		{
			// Zombie1 dies to one bullet. The tag changes to "HIted" so later triggers from
			// bullets or the car do not score it again.
			if(gameObject.tag == "Zombie1")
			{
				animator.SetBool("isZombie1Hited", true);
				
				Destroy(gameObject, 0.5f);
				
				zombie1BloodSplat.SetActive(true);
				
				screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
	
				temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
				
				if(UIControleScript.is2X)
				{
					((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
					
					ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 2;
				}
				
				else
				{
					((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*1";
					
					ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 1;
				}
				
				Destroy(coll.gameObject);
					
				gameObject.tag = "HIted";
			}
			
			else if(gameObject.tag == "Zombie2")
			{
				// Zombie2 takes two bullets. The first one is destroyed at 1 health, and the
				// second scores the kill and is destroyed at 0 or below.
				myHelth--;
				
				if(myHelth == 1)
				Destroy(coll.gameObject);
				
				if(myHelth <= 0)
				{
					// The tag is changed before scoring, so further triggers in the 0.2 seconds
					// before destruction no longer match "Zombie2".
					gameObject.tag = "HIted";
					
					screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
					temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
					
					if(UIControleScript.is2X)
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*4";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 4;
					}
					
					else
					{
						((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
						
						ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 2;
					}
					
					Destroy(coll.gameObject);
					
					animator.SetBool("isZombie2Death", true);
					
					zombie2BloodSplat.SetActive(true);
					
					Destroy(gameObject, 0.2f);
				}
			}
		}


		// A car hit kills Zombie1 or Zombie2 at once and hides the foot shadow. hitPoint is then
		// chosen from the x offset to the car, so Update throws the body in the matching
		// direction.
		if(coll.gameObject.tag == "Car")
		{
			if(gameObject.tag == "Zombie1")
			{
				gameObject.tag = "HIted";
				
				animator.SetBool("isZombie1Hited", true);
				
				zombie1BloodSplat.SetActive(true);
				
				Destroy(gameObject, 0.5f);
				
				zombie1Shadow.SetActive(false);
				
				screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
				temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
				
				if(UIControleScript.is2X)
				{
					((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
					
					ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 2;
				}
				
				else
				{
					((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*1";
					
					ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 1;
				}
			}
			
			else if(gameObject.tag == "Zombie2")
			{
				gameObject.tag = "HIted";
				
				animator.SetBool ("isZombie2Death", true);
				
				zombie2BloodSplat.SetActive(true);
				
				Destroy(gameObject, 0.5f);
				
				zombie2Shadow.SetActive(false);
				
				screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
		
				temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
				
				if(UIControleScript.is2X)
				{
					((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*4";
					
					ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 4;
				}
				
				else
				{
					((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
					
					ObjCarControleScript.totalKillCount = ObjCarControleScript.totalKillCount + 2;
				}
			}
			
			
			
			// Only a zombie the car has killed is thrown; a side or climbed zombie is left as it is.
			if(gameObject.tag != "HIted")
			return;
			
			//determinies which graphical skeleton of car to on according to zombie's x position (from right, middle or left)
			if(transform.localPosition.x - car.transform.localPosition.x > (0.07f))
			hitPoint = 2;
			
			if(transform.localPosition.x - car.transform.localPosition.x < (-0.07f))
			hitPoint = 1;
			
			if(transform.localPosition.x - car.transform.localPosition.x <= (0.07f) &&
			transform.localPosition.x - car.transform.localPosition.x >= (-0.07f))
			hitPoint = 0;
		}
		
		else if(coll.gameObject.tag == "RightSideClimbed")
		{
			// The death sound on a roof kick only plays when the isSound setting is 1. The other
			// kill paths do not check it.
			if(PlayerPrefs.GetInt("isSound") == 1)
			audio.PlayOneShot(zombieDie);
			
			screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
	
			temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
			
			// The right kick is turned off on the car once the climbed zombie is hit.
			ObjCarControleScript.DisableRightKick();
			
			// This branch only sets the label text and plays the animation. totalKillCount is not
			// changed here.
			if(gameObject.name == "zombie2(Clone)")
			{
				animator.SetBool("isZombie2Hited", true);
				
				if(UIControleScript.is2X)
				((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*4";
				
				else
				((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
			}
			
			if(gameObject.name == "zombie3(Clone)")
			{
				animator.SetBool("isZombie3Hited", true);
				
				if(UIControleScript.is2X)
				((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*6";
				
				else
				((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*3";
			}
			
			// The right slot is freed so another zombie can climb on that side.
			PlayerPrefs.SetInt("rid", 0);
			Destroy(gameObject, 0.2f);
		}
		
		else if(coll.gameObject.tag == "LeftSideClimbed")
		{
			if(PlayerPrefs.GetInt("isSound") == 1)
			audio.PlayOneShot(zombieDie);
			
			ObjCarControleScript.DisableLeftKick();
			
			screenPos = myCam.WorldToViewportPoint(gameObject.transform.localPosition);
	
			temp = Instantiate(sparkParticle, screenPos, Quaternion.identity) as GameObject;
			
			if(gameObject.name == "zombie2(Clone)")
			{
				animator.SetBool("isZombie2Hited", true);
				
				if(UIControleScript.is2X)
				((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*4";
				
				else
				((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*2";
			}
			
			if(gameObject.name == "zombie3(Clone)")
			{
				animator.SetBool("isZombie3Hited", true);
				
				if(UIControleScript.is2X)
				((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*6";
				
				else
				((GUIText) temp.transform.GetComponent (typeof(GUIText))).text = "*3";
			}
			
			// The left slot is freed the same way for the left side.
			PlayerPrefs.SetInt("lid", 0);
			Destroy(gameObject, 0.2f);
		}
	}

	public virtual void ZombieRun() 
	{
		// Only Zombie1 and Zombie2 walk forward by 0.0015 per frame. Zombie3 and climbed or hit
		// zombies do not move here, so climbed zombies are moved by ZombieLerp.
		if(gameObject.tag == "Zombie1")
		transform.Translate(0, 0, 0.0015f);

		else if(gameObject.tag == "Zombie2")
		transform.Translate(0, 0, 0.0015f);
	}	
	
}
