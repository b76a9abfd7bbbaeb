// Part of the start's scene builders: the few calls both scenes build their objects with.
using UnityEngine;

namespace Start.Scenes
{
	public static class SceneParts
	{
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent.transform, false);
			}
			go.transform.localPosition = new Vector3(x, y, z);
			if (tag != null)
			{
				go.tag = tag;
			}
			go.SetActive(active);
			return go;
		}

		public static BoxCollider Box(GameObject go, float x, float y, float z)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(x, y, z);
			box.isTrigger = true;
			return box;
		}
	}
}
