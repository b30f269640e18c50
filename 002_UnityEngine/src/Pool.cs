/*
 * Keeps one list of reusable clones per base prefab, found by the prefab's name. GetInstance
 * reuses the first disposed clone or clones a batch of IncrementStep, then Initialize activates
 * it. Callers return objects with Dispose instead of destroying them. The pool also holds
 * per-layer sorting counters that new sprites use to stack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Pool : CachedMonoBehaviour
{
	private static Pool _instance = null;

	public int IncrementStep;

	public bool Reload;

	public List<string> AutomaticSortingLayers;

	public List<int> HighestSortingLayerValue;

	public List<PooledGameobject> _base_gameobjects;

	private List<List<PooledGameobject>> _pools;

	private List<GameObject> _gameobject_folders;

	private Dictionary<string, int> _subpool_index_dictionary;

	public static Pool Instance
	{
		get
		{
			return Pool._instance;
		}
	}

	/// <summary>
	/// With ExecuteInEditMode this also runs in the editor. Every child is destroyed first, so
	/// clones left from an earlier run go before one folder per prefab is rebuilt. Two prefabs with
	/// the same name make Dictionary.Add throw.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		Pool._instance = this;
		this._pools = new List<List<PooledGameobject>>();
		this._gameobject_folders = new List<GameObject>();
		Transform[] children = base.GetComponentsInChildren<Transform>();
		for (int i = 0; i < children.Length; i++)
		{
			if (children[i] != base.transform)
			{
				UnityEngine.Object.DestroyImmediate(children[i].gameObject);
			}
		}
		for (int j = 0; j < this._base_gameobjects.Count; j++)
		{
			this._pools.Add(new List<PooledGameobject>());
			GameObject folder = new GameObject(this._base_gameobjects[j].name);
			folder.transform.parent = base.transform;
			this._gameobject_folders.Add(folder);
		}
		this._subpool_index_dictionary = new Dictionary<string, int>();
		for (int k = 0; k < this._base_gameobjects.Count; k++)
		{
			this._subpool_index_dictionary.Add(this._base_gameobjects[k].name, k);
		}
		this.HighestSortingLayerValue = new List<int>();
		for (int l = 0; l < this.AutomaticSortingLayers.Count; l++)
		{
			this.HighestSortingLayerValue.Add(0);
		}
	}

	public PooledGameobject GetInstance(PooledGameobject p_prefab)
	{
		return this.GetInstance(p_prefab.name);
	}

	/// <summary>
	/// An unknown name returns null without creating anything.
	/// </summary>
	public PooledGameobject GetInstance(string p_name)
	{
		int index = -1;
		if (!this._subpool_index_dictionary.TryGetValue(p_name, out index))
		{
			return null;
		}
		PooledGameobject instance = null;
		for (int i = 0; i < this._pools[index].Count; i++)
		{
			if (this._pools[index][i].Disposed)
			{
				instance = this._pools[index][i];
				break;
			}
		}
		if (instance == null)
		{
			// When no object is free, IncrementStep clones are added, all disposed, and the last one
			// is used. An IncrementStep of 0 returns null and makes Initialize throw.
			instance = this.ExtendPool(index, this.IncrementStep);
		}
		instance.Initialize();
		return instance;
	}

	public GameObject GetBaseGameobject(string p_name)
	{
		int index = -1;
		if (this._subpool_index_dictionary.TryGetValue(p_name, out index))
		{
			return this._base_gameobjects[index].gameObject;
		}
		return null;
	}

	/// <summary>
	/// Each clone is parented to its prefab's folder and disposed at once, leaving it inactive and
	/// off screen. Returns the last clone, or null when p_quantity is 0 or less.
	/// </summary>
	private PooledGameobject ExtendPool(int p_pool_index, int p_quantity)
	{
		PooledGameobject clone = null;
		for (int i = 0; i < p_quantity; i++)
		{
			clone = UnityEngine.Object.Instantiate<PooledGameobject>(this._base_gameobjects[p_pool_index]);
			clone.transform.parent = this._gameobject_folders[p_pool_index].transform;
			this._pools[p_pool_index].Add(clone);
			clone.Dispose();
		}
		return clone;
	}
}
