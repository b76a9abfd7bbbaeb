// Scene "Main": the game world under GamePlayManager.gamePlay (the car with its player, tyres, kick
// legs and climb anchors, the game cameras, two road segments with their obstacles) and the prefabs
// the pools copy (zombies, bullet, power-ups, tree). Sizes are in the units the scripts use: the
// road is about 0.8 wide at y -1.95, the car starts at z 0 and drives along +z (see MainScene.cs).
using UnityEngine;
using static Start.Scenes.SceneParts;

namespace Start.Scenes
{
	public static partial class MainScene
	{
		const float PathLength = 22.94f;

		static GameObject _car, _gameCamera, _vrGameCamera;
		static GameObject _healthPrefab, _shieldPrefab, _doubleXPrefab, _shockPrefab, _treePrefab, _bulletPrefab;
		static GameObject[] _zombiePrefabs;

		static GameObject BuildWorld()
		{
			GameObject world = Obj("GamePlay");

			_car = Obj("Car", world, 0, -1.95f, 0, "Car");
			Box(_car, 0.2f, 0.2f, 0.4f);
			VehicleController vc = _car.AddComponent<VehicleController>();
			vc.vehicle = _car.transform;
			GameObject body = Obj("Body", _car);
			vc.vehicleBody = body.transform;
			vc.shieldCover = Obj("ShieldCover", body, 0, 0, 0, null, false);
			vc.shockCover = Obj("ShockCover", body, 0, 0, 0, null, false);
			vc.leftTrail = Obj("LeftTrail", body, -0.1f, -0.08f, -0.2f, null, false);
			vc.rightTrail = Obj("RightTrail", body, 0.1f, -0.08f, -0.2f, null, false);
			vc.leftSpark = Obj("LeftSpark", body, -0.1f, 0, 0, null, false);
			vc.rightSpark = Obj("RightSpark", body, 0.1f, 0, 0, null, false);
			GameObject smoke = Obj("Smoke", body, 0, -0.05f, -0.22f);
			smoke.AddComponent<ParticleEmitter>();
			smoke.AddComponent<EllipsoidPartEmmController>();

			// The player stands on the car: it shoots from the gun point and kicks with its legs.
			GameObject player = Obj("Player", body, 0, 0.12f, -0.05f);
			Box(player, 0.1f, 0.15f, 0.1f);
			PlayerController pc = player.AddComponent<PlayerController>();
			pc.gunPoint = Obj("GunPoint", player, 0, 0.05f, 0.15f);
			pc.bullet = _bulletPrefab;
			pc.muzzleFlash = Obj("MuzzleFlash", pc.gunPoint, 0, 0, 0.02f, null, false);
			player.AddComponent<Animator>();
			player.AddComponent<PlayerAnimationController>().animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			player.AddComponent<PlayerHitController>().playerBlood = Obj("PlayerBlood", player, 0, 0, 0, null, false);
			GameObject left1 = Obj("Left1", _car, -0.15f, 0.05f, 0);
			GameObject right1 = Obj("Right1", _car, 0.15f, 0.05f, 0);
			Leg("LeftLeg", player, -0.03f, true, left1);
			Leg("RightLeg", player, 0.03f, false, right1);

			GameObject tyres = Obj("Tyres", _car);
			TyreController tc = tyres.AddComponent<TyreController>();
			tc.flTyre = Obj("FrontLeftTyre", tyres, -0.1f, -0.08f, 0.13f).transform;
			tc.frTyre = Obj("FrontRightTyre", tyres, 0.1f, -0.08f, 0.13f).transform;
			tc.blTyre = Obj("BackLeftTyre", tyres, -0.1f, -0.08f, -0.13f).transform;
			tc.brTyre = Obj("BackRightTyre", tyres, 0.1f, -0.08f, -0.13f).transform;
			Obj("BlobShadow", _car).AddComponent<BlobShadowController>();
			// What passes this wide box behind the car goes back to its pool.
			Box(Obj("VehicleReferenceCollider", _car, 0, 0, -1.5f, "VehicleReferenceCollider"), 3, 2, 0.2f);

			// The camera rig follows the car (VehicleController) and shakes and ducks (CameraController).
			GameObject rig = Obj("GameCameraRig", world, 0, -1.6f, -1);
			rig.transform.localEulerAngles = new Vector3(15, 0, 0);
			rig.AddComponent<CameraController>();
			vc.cameraTransform = rig.transform;
			_gameCamera = Obj("GameCamera", rig, 0, 0, 0, "MainCamera", false);
			_gameCamera.AddComponent<Camera>();
			_vrGameCamera = Obj("VRGameCamera", rig, 0, 0, 0, "MainCamera", false);
			_vrGameCamera.AddComponent<Camera>();

			// The spawner lives in the world, so it stops with it when a run ends; its generator starts
			// disabled and is enabled when play starts.
			GameObject zm = Obj("ZombiesManager", world);
			ZombiesManager zombies = zm.AddComponent<ZombiesManager>();
			zombies.zombie1Prefab = _zombiePrefabs[0];
			zombies.zombie2Prefab = _zombiePrefabs[1];
			zombies.zombie3Prefab = _zombiePrefabs[2];
			PropsGenerator generator = zm.AddComponent<PropsGenerator>();
			generator.vehicle = _car.transform;
			generator.enabled = false;

			Path("Path1", world, 0);
			Path("Path2", world, PathLength);
			return world;
		}

		/// <summary>A road segment: its end trigger moves it ahead; children 2 and 3 are the obstacle
		/// layouts (nine slots, two of them side-zombie generators); a bridge ducks the camera; a tunnel
		/// hides the combined buildings while something is inside it.</summary>
		static void Path(string name, GameObject world, float z)
		{
			GameObject path = Obj(name, world, 0, 0, z);
			PathController pc = path.AddComponent<PathController>();
			Obj("Road", path, 0, -2, PathLength / 2);
			GameObject end = Obj("PathEnd", path, 0, -1.95f, PathLength);
			Box(end, 4, 2, 0.5f);
			end.AddComponent<PathEndController>().parent = pc;
			for (int side = -1; side <= 1; side += 2)
			{
				GameObject obstacles = Obj(side < 0 ? "LeftObstacles" : "RightObstacles", path, side * 0.6f, -1.95f, PathLength / 2);
				obstacles.AddComponent<ObstacleManager>();
				for (int i = 1; i <= 7; i++)
				{
					Obj("Obstacle" + i, obstacles, side * 0.2f, 0, -10 + i * 2.5f);
				}
				Obj("LGameObject", obstacles, 0, 0, -4).AddComponent<ZombieType3Generator>();
				Obj("RGameObject", obstacles, 0, 0, 4).AddComponent<ZombieType3Generator>();
			}
			GameObject bridge = Obj("Bridge", path, 0, -1.95f, 16);
			Box(bridge, 3, 2, 1);
			bridge.AddComponent<CameraDuckHelper>();
			GameObject buildings = Obj("Buildings", path, 0, -1.95f, 8);
			Material wall = new Material();
			for (int i = 0; i < 3; i++)
			{
				GameObject house = Obj("House" + (i + 1), buildings, i % 2 == 0 ? -1.5f : 1.5f, 0, i * 3 - 3);
				house.AddComponent<MeshFilter>().sharedMesh = Cube();
				house.AddComponent<MeshRenderer>().sharedMaterials = new[] { wall };
			}
			buildings.AddComponent<CombineChildren>();
			GameObject tunnel = Obj("Tunnel", path, 0, -1.95f, 4);
			Box(tunnel, 3, 2, 2);
			tunnel.AddComponent<DisableObjects>().theObject = buildings;
		}

		static Mesh Cube()
		{
			Mesh mesh = new Mesh();
			mesh.name = "House";
			mesh.vertices = new[]
			{
				new Vector3(-0.5f, 0, -0.5f), new Vector3(0.5f, 0, -0.5f), new Vector3(0.5f, 0, 0.5f), new Vector3(-0.5f, 0, 0.5f),
				new Vector3(-0.5f, 1, -0.5f), new Vector3(0.5f, 1, -0.5f), new Vector3(0.5f, 1, 0.5f), new Vector3(-0.5f, 1, 0.5f),
			};
			return mesh;
		}

		static void Leg(string name, GameObject player, float x, bool left, GameObject anchor)
		{
			GameObject leg = Obj(name, player, x, -0.05f, 0);
			Box(leg, 0.04f, 0.04f, 0.04f);
			MainKickClip clip = leg.AddComponent<MainKickClip>();
			clip.left = left;
			clip.target = anchor.transform;
		}

		// ---- prefabs ------------------------------------------------------------------------

		static void BuildPrefabs()
		{
			GameObject splat = Engine.Prefab("BloodSplat");
			ParticleSystem particles = splat.AddComponent<ParticleSystem>();
			particles.loop = false;
			particles.duration = 1;
			splat.AddComponent<CFX_AutoDestructShuriken>();
			_zombiePrefabs = new[]
			{
				Zombie("Zombie1", ZombiesType.Type1, 1, 0, splat),
				Zombie("Zombie2", ZombiesType.Type2, 2, 0.3f, splat),
				Zombie("Zombie3", ZombiesType.Type3, 3, 0.6f, splat),
			};

			_bulletPrefab = Engine.Prefab("Bullet");
			_bulletPrefab.tag = "SimpleGun";
			_bulletPrefab.AddComponent<MeshRenderer>();
			Box(_bulletPrefab, 0.04f, 0.04f, 0.15f);
			GameObject hit = Obj("HitParticle", _bulletPrefab);
			hit.AddComponent<ParticleSystem>();
			_bulletPrefab.AddComponent<BulletController>().particle = hit;

			_healthPrefab = PowerUp("HealthPowerUp", PowerUps.Health);
			_shieldPrefab = PowerUp("ShieldPowerUp", PowerUps.Shield);
			_doubleXPrefab = PowerUp("DoubleXPowerUp", PowerUps.DoubleX);
			_shockPrefab = PowerUp("ShockPowerUp", PowerUps.Shock);

			// The wooden barrier: two pieces that fly off when the car hits it, and the broken rest.
			_treePrefab = Engine.Prefab("TreeObstacle");
			Box(_treePrefab, 0.4f, 0.4f, 0.2f);
			Obj("Piece1", _treePrefab, -0.1f, 0.1f, 0).AddComponent<Rigidbody>();
			Obj("Piece2", _treePrefab, 0.1f, 0.1f, 0).AddComponent<Rigidbody>();
			Obj("Broken", _treePrefab, 0, 0, 0, null, false);
			_treePrefab.AddComponent<WoodObstacleController>();
		}

		/// <summary>A zombie: its behaviour for the type is added by ZombieController at Awake. The
		/// hands reach for the player while it fights on the car (MainZombieFightClip).</summary>
		static GameObject Zombie(string name, ZombiesType type, int health, float xDistForClimb, GameObject splat)
		{
			GameObject z = Engine.Prefab(name);
			Box(z, 0.12f, 0.6f, 0.2f);
			z.AddComponent<Animator>();
			ZombieController zc = z.AddComponent<ZombieController>();
			zc.zombieType = type;
			zc.health = health;
			zc.xDistForClimb = xDistForClimb;
			zc.zombieBloodSplat = splat;
			zc.zombieShadow = Obj("Shadow", z, 0, -0.02f, 0);
			zc.zombieBloodHit = Obj("BloodHit", z, 0, 0.2f, 0, null, false);
			MainZombieFightClip fight = z.AddComponent<MainZombieFightClip>();
			fight.leftHand = Hand("LeftHand", z, -0.05f);
			fight.rightHand = Hand("RightHand", z, 0.05f);
			return z;
		}

		static Transform Hand(string tag, GameObject zombie, float x)
		{
			GameObject hand = Obj(tag, zombie, x, 0.2f, 0.05f, tag);
			Box(hand, 0.03f, 0.03f, 0.03f).enabled = false;
			return hand.transform;
		}

		static GameObject PowerUp(string name, PowerUps type)
		{
			GameObject go = Engine.Prefab(name);
			Box(go, 0.15f, 0.15f, 0.15f);
			go.AddComponent<PowerUpController>().type = type;
			return go;
		}
	}
}
