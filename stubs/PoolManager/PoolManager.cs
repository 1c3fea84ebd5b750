// Replacement for PoolManager (PathologicalGames): PoolManager.Pools, SpawnPool and PrefabPool with
// reuse, preloading, instance limits and culling. Written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PathologicalGames {
	public static class PoolManager {
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	// The live pools by poolName.
	public class SpawnPoolsDict {
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName] { get { return pools[poolName]; } }

		public bool ContainsKey(string poolName) {
			SpawnPool pool;
			return pools.TryGetValue(poolName, out pool) && pool != null;
		}

		// A new GameObject named poolName with a SpawnPool, in the current scene.
		public SpawnPool Create(string poolName) {
			SpawnPool pool = new GameObject(poolName).AddComponent<SpawnPool>();
			pool.poolName = poolName;
			Add(pool);
			return pool;
		}

		// Destroys the pool's GameObject and so every instance still below it.
		public bool Destroy(string poolName) {
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool)) return false;
			pools.Remove(poolName);
			Object.Destroy(pool.gameObject);
			return true;
		}

		internal void Add(SpawnPool pool) {
			pools[pool.poolName] = pool;
		}

		internal void Remove(SpawnPool pool) {
			SpawnPool known;
			if (pools.TryGetValue(pool.poolName, out known) && ReferenceEquals(known, pool)) pools.Remove(pool.poolName);
		}
	}

	// Instances of one prefab: spawned (active) and despawned (inactive, kept for reuse).
	[Serializable]
	public class PrefabPool {
		public Transform prefab;
		public int preloadAmount = 1;
		// With limitInstances, no more than limitAmount instances exist; Spawn then answers null.
		public bool limitInstances;
		public int limitAmount = 100;
		// With cullDespawned, despawned instances above cullAbove are destroyed cullDelay seconds later,
		// at most cullMaxPerPass each pass, until no more than cullAbove are left.
		public bool cullDespawned;
		public int cullAbove = 50;
		public int cullDelay = 60;
		public int cullMaxPerPass = 5;

		[NonSerialized] internal readonly List<Transform> spawned = new List<Transform>();
		[NonSerialized] internal readonly List<Transform> despawned = new List<Transform>();
		[NonSerialized] internal bool culling;
		[NonSerialized] int count;

		PrefabPool() { }
		public PrefabPool(Transform prefab) { this.prefab = prefab; }

		internal Transform NewInstance(SpawnPool pool) {
			Transform t = ((GameObject)Object.Instantiate(prefab.gameObject)).transform;
			t.name = prefab.name + (++count).ToString("000");
			t.parent = pool.transform;
			return t;
		}

		internal void Forget() {
			spawned.RemoveAll(t => t == null);
			despawned.RemoveAll(t => t == null);
		}
	}

	public class SpawnPool : MonoBehaviour {
		public string poolName = "";
		// The inspector's list of prefab pools, created on Awake.
		public List<PrefabPool> perPrefabPoolOptions = new List<PrefabPool>();
		// The pooled prefabs by name.
		public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
		readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

		void Awake() {
			if (string.IsNullOrEmpty(poolName)) poolName = name;
			PoolManager.Pools.Add(this);
			foreach (PrefabPool pp in perPrefabPoolOptions) CreatePrefabPool(pp);
		}

		void OnDestroy() {
			PoolManager.Pools.Remove(this);
		}

		// Registers the prefab and preloads preloadAmount despawned instances.
		public void CreatePrefabPool(PrefabPool pp) {
			if (prefabPools.Exists(p => p.prefab == pp.prefab)) {
				Debug.LogWarning("SpawnPool " + poolName + ": prefab " + pp.prefab.name + " is already pooled");
				return;
			}
			prefabPools.Add(pp);
			prefabs[pp.prefab.name] = pp.prefab;
			for (int i = 0; i < pp.preloadAmount; i++) {
				Transform t = pp.NewInstance(this);
				t.gameObject.SetActive(false);
				pp.despawned.Add(t);
			}
		}

		// Of a pooled prefab: a despawned instance, else a new one, at the origin, active, told "OnSpawned".
		public Transform Spawn(Transform prefab) {
			PrefabPool pp = prefabPools.Find(p => p.prefab == prefab);
			pp.Forget();
			Transform t;
			if (pp.despawned.Count > 0) {
				t = pp.despawned[0];
				pp.despawned.RemoveAt(0);
			} else if (pp.limitInstances && pp.spawned.Count >= pp.limitAmount) {
				Debug.LogWarning("SpawnPool " + poolName + ": limit of " + pp.limitAmount + " " + prefab.name + " reached");
				return null;
			} else {
				t = pp.NewInstance(this);
			}
			pp.spawned.Add(t);
			t.parent = transform;
			t.position = Vector3.zero;
			t.rotation = Quaternion.identity;
			t.gameObject.SetActive(true);
			t.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return t;
		}

		// Told "OnDespawned", then back below the pool, inactive, ready for reuse.
		public void Despawn(Transform instance) {
			PrefabPool pp = instance == null ? null : prefabPools.Find(p => p.spawned.Contains(instance));
			if (pp == null) {
				Debug.LogError("SpawnPool " + poolName + ": " + instance + " was not spawned by this pool");
				return;
			}
			pp.spawned.Remove(instance);
			pp.despawned.Add(instance);
			instance.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			instance.parent = transform;
			instance.gameObject.SetActive(false);
			if (pp.cullDespawned && !pp.culling && pp.despawned.Count > pp.cullAbove) StartCoroutine(Cull(pp));
		}

		public bool IsSpawned(Transform instance) {
			return instance != null && prefabPools.Exists(p => p.spawned.Contains(instance));
		}

		IEnumerator Cull(PrefabPool pp) {
			pp.culling = true;
			while (pp.despawned.Count > pp.cullAbove) {
				yield return new WaitForSeconds(pp.cullDelay);
				pp.Forget();
				for (int i = 0; i < pp.cullMaxPerPass && pp.despawned.Count > pp.cullAbove; i++) {
					Transform t = pp.despawned[pp.despawned.Count - 1];
					pp.despawned.RemoveAt(pp.despawned.Count - 1);
					Destroy(t.gameObject);
				}
			}
			pp.culling = false;
		}
	}
}
