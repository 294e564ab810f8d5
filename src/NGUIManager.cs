using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the windows: a window prefab (Resources/UI/name) is instantiated once under the UI root,
/// named after the prefab, and shown again on later calls.
/// </summary>
public class NGUIManager : IDisposable, ManagerInterface
{
	/// <summary>
	/// Vertical scale of the screen against the 640 pixel high design.
	/// </summary>
	public float ScreenScaleY = 1f;

	private GameObject uiRoot;
	private Dictionary<string, GameObject> windows = new Dictionary<string, GameObject>();
	private float bannerHideTime;

	public void Initialize()
	{
		uiRoot = new GameObject("UI Root");
		uiRoot.AddComponent<UIRoot>();
		uiRoot.AddComponent<UIPanel>();
		GameObject.DontDestroyOnLoad(uiRoot);
		ScreenScaleY = Screen.height / 640f;
	}

	public void Dispose()
	{
		windows.Clear();
		if (uiRoot != null)
		{
			GameObject.Destroy(uiRoot);
		}
	}

	public T OpenWindow<T>(string prefabName) where T : NGUI_windowBase
	{
		GameObject window = OpenWindow(prefabName);
		if (window == null)
		{
			return null;
		}
		return window.GetComponent<T>();
	}

	/// <summary>
	/// Shows the window of that name, creating it the first time (or again after it was
	/// destroyed); null when there is no such prefab.
	/// </summary>
	public GameObject OpenWindow(string prefabName)
	{
		GameObject window;
		if (windows.TryGetValue(prefabName, out window) && window != null)
		{
			// Moved to the end of the root's children, so it is the topmost window again.
			window.transform.parent = null;
			window.transform.parent = uiRoot.transform;
			window.SetActive(true);
			return window;
		}
		window = CreateNGUIWindow(prefabName);
		if (window != null)
		{
			windows[prefabName] = window;
		}
		return window;
	}

	/// <summary>
	/// A new instance of a UI prefab under the UI root, named after the prefab.
	/// </summary>
	public GameObject CreateNGUIWindow(string prefabName)
	{
		GameObject prefab = Resources.Load("UI/" + prefabName) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("no window prefab UI/" + prefabName);
			return null;
		}
		GameObject window = GameObject.Instantiate(prefab) as GameObject;
		window.name = prefabName;
		window.transform.parent = uiRoot.transform;
		window.transform.localPosition = Vector3.zero;
		window.transform.localScale = Vector3.one;
		window.SetActive(true);
		return window;
	}

	public GameObject CreateEffect(string resourcePath)
	{
		GameObject prefab = Resources.Load(resourcePath) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("no effect " + resourcePath);
			return null;
		}
		return GameObject.Instantiate(prefab) as GameObject;
	}

	/// <summary>
	/// Shows the text in the banner for three seconds.
	/// </summary>
	public void CreateErrorBanner(string text)
	{
		GameObject banner = OpenWindow("ErrorBanner");
		banner.GetComponentInChildren<UILabel>().text = text;
		bannerHideTime = Time.time + 3f;
		GameManager.GetInstance().StartCoroutine(HideErrorBanner(banner));
	}

	private IEnumerator HideErrorBanner(GameObject banner)
	{
		yield return new WaitForSeconds(3f);
		// A newer banner keeps the window up for its own three seconds.
		if (banner != null && Time.time >= bannerHideTime)
		{
			banner.SetActive(false);
		}
	}

	/// <summary>
	/// Removes every row of the grid at once; they are detached first because Destroy waits for the
	/// end of the frame.
	/// </summary>
	public static void ClearUIGrid(UIGrid grid)
	{
		List<GameObject> rows = new List<GameObject>();
		foreach (Transform row in grid.transform)
		{
			rows.Add(row.gameObject);
		}
		foreach (GameObject row in rows)
		{
			row.transform.parent = null;
			GameObject.Destroy(row);
		}
	}
}
