using System.Collections.Generic;
using UnityEngine;

namespace torverix.common
{
	/// <summary>
	/// Scene-wide pool of reusable objects, keyed by their prefab's name. Each prefab of
	/// objectPrefabs gets bufferCounts[i] inactive copies under the pool at Awake.
	/// </summary>
	public class ObjectPool : MonoBehaviour
	{
		public static ObjectPool Instance { get; private set; }

		public GameObject[] objectPrefabs;
		public int[] bufferCounts;

		private readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		private readonly Dictionary<string, List<GameObject>> pooled = new Dictionary<string, List<GameObject>>();

		void Awake()
		{
			Instance = this;
			for (int i = 0; i < objectPrefabs.Length; i++)
			{
				GameObject prefab = objectPrefabs[i];
				prefabs[prefab.name] = prefab;
				pooled[prefab.name] = new List<GameObject>();
				for (int n = 0; n < bufferCounts[i]; n++)
				{
					PoolObject(NewCopy(prefab));
				}
			}
		}

		/// <summary>
		/// Gives an active pooled copy of the named prefab. When none is left: null if onlyPooled,
		/// else a new copy.
		/// </summary>
		public GameObject GetObjectForType(string objectType, bool onlyPooled)
		{
			List<GameObject> list;
			if (pooled.TryGetValue(objectType, out list) && list.Count > 0)
			{
				GameObject go = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				go.SetActive(true);
				return go;
			}
			GameObject prefab;
			if (onlyPooled || !prefabs.TryGetValue(objectType, out prefab))
			{
				return null;
			}
			return NewCopy(prefab);
		}

		/// <summary>
		/// Hides the object and takes it back under the pool.
		/// </summary>
		public void PoolObject(GameObject obj)
		{
			obj.SetActive(false);
			obj.transform.parent = transform;
			pooled[obj.name].Add(obj);
		}

		private GameObject NewCopy(GameObject prefab)
		{
			GameObject go = (GameObject)Instantiate(prefab);
			// Named as its prefab, so PoolObject finds its list.
			go.name = prefab.name;
			return go;
		}
	}
}
