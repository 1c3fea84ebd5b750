using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Status effects shown on its owner, one of each name at a time, taken from the "FX" pool.
/// </summary>
public class FxManager : MonoBehaviour {

	private Dictionary<string, Transform> fxs = new Dictionary<string, Transform>();

	public void AddFX(string name){
		if(fxs.ContainsKey(name))
			return;
		Transform fx = PoolManager.Pools["FX"].Spawn(PoolManager.Pools["FX"].prefabs[name]);
		fx.parent = transform;
		fx.localPosition = Vector3.zero;
		fxs.Add(name, fx);
	}

	public void RemoveFx(string name){
		Transform fx;
		if(fxs.TryGetValue(name, out fx)){
			fxs.Remove(name);
			PoolManager.Pools["FX"].Despawn(fx);
		}
	}
}
