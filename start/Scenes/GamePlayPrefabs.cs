// Scene "GamePlay": its prefabs (assets, so they outlive a LoadLevel and are made again only after
// Engine.Reset) and audio clips. The road segment's children 2 and 3 shuffle nine obstacle slots
// each (RandomObsManagment); zombies carry blood effects, shadow and hands (tags LHS/RHS/stick).
using System.Collections.Generic;
using UnityEngine;
using static Start.Scenes.SceneParts;

namespace Start.Scenes
{
	public class GamePlayPrefabs
	{
		static GamePlayPrefabs _cached;

		public GameObject path, zombie1, zombie2, zombie3, tree, shield, shock, health, x2, bullet, star, playerBlood;
		readonly Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();

		public static GamePlayPrefabs Get()
		{
			if (_cached == null || _cached.path == null)
			{
				_cached = new GamePlayPrefabs();
				_cached.Make();
			}
			return _cached;
		}

		public AudioClip Clip(string name)
		{
			AudioClip clip;
			if (!_clips.TryGetValue(name, out clip))
			{
				_clips[name] = clip = new AudioClip { name = name };
			}
			return clip;
		}

		void Make()
		{
			star = Engine.Prefab("StarEffect");
			star.AddComponent<GUIText>().fontSize = 20;
			star.AddComponent<starEffectControl>().starSound = Clip("Star");
			playerBlood = Engine.Prefab("PlayerBlood");
			playerBlood.AddComponent<ParticleSystem>();

			zombie1 = Zombie("zombie1", "Zombie1", "Shadow");
			zombie2 = Zombie("zombie2", "Zombie2", "Shadow", "CFXM2_BloodForZombiHit");
			zombie3 = Zombie("zombie3", "Zombie3", null, "CFXM2_BloodForZombiHit2", "CFXM2_BloodForZombiHit1");

			tree = Wood("TreeObstacle", null, 0.4f);
			shield = PickUp("Shield");
			shock = PickUp("Shock");
			health = PickUp("Health");
			x2 = PickUp("2x");

			bullet = Engine.Prefab("Bullet");
			bullet.AddComponent<MeshRenderer>();
			Box(bullet, 0.04f, 0.04f, 0.45f);
			bullet.AddComponent<BulletControl>();
			Obj("Burst", bullet, 0, 0, 0, null, false);

			// A road segment 22.94 long: road (bend shader), sides, two obstacle sets, a sound zone.
			path = Engine.Prefab("Path");
			GameObject road = Obj("Road", path, 0, -2, 11.47f);
			road.AddComponent<MeshRenderer>();
			road.AddComponent<BandAmbientShaderControl>();
			Obj("Sides", path);
			Obstacles("Obstacles1", 8);
			Obstacles("Obstacles2", 15);
			GameObject zone = Obj("SoundZone", path, 0, -1.9f, 3);
			zone.layer = 2; // Ignore Raycast: the car camera passes through it, and touches must not stop on it
			Box(zone, 1.2f, 0.6f, 1);
			zone.AddComponent<SoundToggler>();
		}

		/// <summary>Nine slots from z0 on: three wooden obstacles (in holders, as wood removes itself),
		/// four walls at the road's sides, and the two side-zombie spawners.</summary>
		void Obstacles(string name, float z0)
		{
			GameObject set = Obj(name, path);
			set.AddComponent<RandomObsManagment>();
			Wood("Wood", set, 0.3f).transform.localPosition = new Vector3(-0.2f, -1.95f, z0);
			Wood("Wood", set, 0.3f).transform.localPosition = new Vector3(0.05f, -1.95f, z0 + 1.5f);
			Wood("Wood", set, 0.3f).transform.localPosition = new Vector3(0.2f, -1.95f, z0 + 3);
			Wall(set, "LeftSideClimbed", -0.45f, z0 + 0.5f);
			Wall(set, "RightSideClimbed", 0.45f, z0 + 2);
			Wall(set, "LeftSideClimbed", -0.45f, z0 + 4);
			Wall(set, "RightSideClimbed", 0.45f, z0 + 5);
			Obj("LGameObject", set, -0.45f, -1.95f, z0 + 2.5f).AddComponent<ZombieType3Control>().zombie3 = zombie3;
			Obj("RGameObject", set, 0.45f, -1.95f, z0 + 3.5f).AddComponent<ZombieType3Control>().zombie3 = zombie3;
		}

		static void Wall(GameObject set, string tag, float x, float z)
		{
			GameObject wall = Obj("Wall", set, x, -1.9f, z, tag);
			Box(wall, 0.2f, 0.4f, 0.3f);
			wall.AddComponent<destroyObstacle>();
			Obj("Debris", wall, 0, 0, 0, null, false);
		}

		/// <summary>A wooden obstacle (tag obstacle): two pieces that fly apart and splinters. In a slot
		/// it sits in a holder, which is returned.</summary>
		static GameObject Wood(string name, GameObject set, float height)
		{
			GameObject holder = set == null ? null : Obj(name, set);
			GameObject wood = holder == null ? Engine.Prefab(name) : Obj("WoodenObstacle", holder);
			wood.tag = "obstacle";
			Box(wood, 0.15f, height, 0.15f);
			wood.AddComponent<destroyObstacle>();
			Obj("Piece0", wood, 0, 0.05f, 0).AddComponent<Rigidbody>();
			Obj("Piece1", wood, 0, -0.05f, 0).AddComponent<Rigidbody>();
			Obj("Splinters", wood, 0, 0, 0, null, false);
			return holder ?? wood;
		}

		GameObject PickUp(string tag)
		{
			GameObject go = Engine.Prefab(tag);
			go.tag = tag;
			Box(go, 0.15f, 0.3f, 0.15f);
			go.AddComponent<powerUpsControl>();
			Obj("Model", go, 0, 0.1f, 0);
			return go;
		}

		GameObject Zombie(string name, string tag, string shadow, params string[] hits)
		{
			GameObject z = Engine.Prefab(name);
			z.tag = tag;
			z.AddComponent<Animator>();
			z.AddComponent<AudioSource>().playOnAwake = false;
			Box(z, 0.15f, 0.5f, 0.15f);
			((Behaviour)z.AddComponent(GamePlayScene.ZombieLerp001)).enabled = false;
			enemyComtrol e = z.AddComponent<enemyComtrol>();
			e.sparkParticle = star;
			e.zombieDie = Clip("ZombieDie");
			e.zombieHited = Clip("ZombieHit");
			Obj("BloodSplat", z, 0, 0.1f, 0, null, false);
			foreach (string hit in hits)
			{
				Obj(hit, z, 0, 0.15f, 0, null, false);
			}
			GamePlayFightClip fight = z.AddComponent<GamePlayFightClip>();
			fight.animator = z.GetComponent<Animator>();
			if (shadow != null)
			{
				Obj(shadow, z, 0, -0.2f, 0);
				fight.hands = new Collider[] { Box(Obj("LeftHand", z, -0.07f, 0.1f, 0, "LHS"), 0.2f, 0.2f, 0.3f), Box(Obj("RightHand", z, 0.07f, 0.1f, 0, "RHS"), 0.2f, 0.2f, 0.3f) };
			}
			else
			{
				fight.hands = new Collider[] { Box(Obj("Stick", z, 0, 0.1f, 0.12f, "stick"), 0.2f, 0.2f, 0.2f) };
			}
			foreach (Collider hand in fight.hands)
			{
				hand.enabled = false;
			}
			return z;
		}
	}
}
