// Stands in for NGUI's layout parts (UIPanel, UIAnchor, UIGrid, UICamera, NGUITools.AddChild).
using UnityEngine;

[AddOnDemand]
public class UIPanel : MonoBehaviour
{
	public int depth = 0;
}

[AddOnDemand]
public class UIAnchor : MonoBehaviour
{
	public bool runOnlyOnce = true;
}

[AddOnDemand]
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		// Children go in a single row spaced by cellWidth, while NGUI's grid can also wrap into
		// rows and sort.
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(cellWidth * x++, 0, t.localPosition.z);
		}
	}
}

public static class UICamera
{
	public static Camera mainCamera { get { return GameObject.Find("Camera").GetComponent<Camera>(); } }
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Transform t = go.transform, p = prefab.transform;
		t.parent = parent.transform;
		t.localPosition = p.localPosition;
		t.localRotation = p.localRotation;
		t.localScale = p.localScale;
		return go;
	}
}
