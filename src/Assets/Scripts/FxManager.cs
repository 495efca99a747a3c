/*
 * Keeps one object pool per effect name, each made on first use from the prefab at Resources
 * "Prefab/Fx/" plus that name. Clones sit inactive under GameManager's objectPool. Play_Fx takes a
 * clone, places it and shows it; PushGO, run as a coroutine, hides it after a delay and returns it
 * to that name's pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FxManager : MonoBehaviour 
{
	private static FxManager instance;

	public static FxManager Instance
	{
		get
		{
			return instance;
		}
	}

	// 이펙트 이름별 풀
	private Dictionary<string, ObjectPool<GameObject>> fxPool = new Dictionary<string, ObjectPool<GameObject>>();

	void Awake () 
	{
		instance = this;
	}

	public void LoadFx()
	{
		// Making these pools ahead creates one clone of each before it is first played.
		GetPool("FX_Heal");
		GetPool("FX_Artifact");
	}

	ObjectPool<GameObject> GetPool(string fxName)
	{
		if (!fxPool.ContainsKey(fxName))
		{
			GameObject prefab = Resources.Load("Prefab/Fx/" + fxName) as GameObject;

			fxPool[fxName] = new ObjectPool<GameObject>(1, () =>
			{
				GameObject obj = Instantiate(prefab) as GameObject;
				obj.transform.parent = GameManager.Instance.objectPool.transform;
				obj.transform.localScale = Vector3.one;
				obj.SetActive(false);
				return obj;
			});
		}

		return fxPool[fxName];
	}

	public GameObject Play_Fx(string fxName, Vector3 localPos)
	{
		GameObject obj = GetPool(fxName).pop();
		obj.transform.localPosition = localPos;
		obj.SetActive(true);
		return obj;
	}

	public IEnumerator PushGO(string fxName, GameObject obj, float waitSecond)
	{
		// Uses real time, so the wait still ends when Time.timeScale is 0.
		float pauseEndTime = Time.realtimeSinceStartup + waitSecond;

		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}

		obj.SetActive(false);
		GetPool(fxName).push(obj);
	}
}
