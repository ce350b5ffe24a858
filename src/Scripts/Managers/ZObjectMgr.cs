/*
 * Keeps pools of instances keyed by resource name. AddNewObject preloads inactive copies, Spawn2D
 * activates a free copy or grows the pool, and ResetAll deactivates every copy to return it.
 * Objects are never removed from a pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZObjectMgr : ZSingleton<ZObjectMgr>
{
	Dictionary<string, List<GameObject>> m_pools = new Dictionary<string, List<GameObject>>();

	public void AddNewObject(string p_name, int p_count, GameObject p_root)
	{
		for (int i = 0; i < p_count; i++)
		{
			MakeObject(p_name, p_root.transform);
		}
	}

	public GameObject Spawn2D(string p_name, Vector2 p_pos)
	{
		List<GameObject> pool;
		GameObject obj = null;
		if (m_pools.TryGetValue(p_name, out pool))
		{
			obj = pool.Find(o => !o.activeSelf);
		}
		if (obj == null)
		{
			// A new object joins the parent of the pool's first entry, or the manager itself when
			// the name has no pool yet. Resources.Load must find p_name.
			obj = MakeObject(p_name, pool != null ? pool[0].transform.parent : transform);
		}
		obj.transform.position = new Vector3(p_pos.x, p_pos.y, obj.transform.position.z);
		obj.SetActive(true);
		return obj;
	}

	public void ResetAll()
	{
		foreach (List<GameObject> pool in m_pools.Values)
		{
			foreach (GameObject obj in pool)
			{
				obj.SetActive(false);
			}
		}
	}

	GameObject MakeObject(string p_name, Transform p_root)
	{
		GameObject obj = Instantiate(Resources.Load<GameObject>(p_name), p_root);
		obj.SetActive(false);
		List<GameObject> pool;
		if (!m_pools.TryGetValue(p_name, out pool))
		{
			pool = new List<GameObject>();
			m_pools[p_name] = pool;
		}
		pool.Add(obj);
		return obj;
	}
}
