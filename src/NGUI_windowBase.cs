using UnityEngine;

/// <summary>
/// Base of the windows. NGUIManager opens a window once and shows it again later; each time it is
/// shown, begin runs on the next Update, after the opener has set the window's fields. Buttons
/// report their clicks to ButtonEventBase, which passes the button's name on to buttonEventBase.
/// </summary>
public class NGUI_windowBase : pvz_monobase
{
	/// <summary>
	/// Closing destroys the window instead of hiding it.
	/// </summary>
	public bool DestroyWhenClose = false;

	/// <summary>
	/// Where the window is placed when it begins.
	/// </summary>
	public Vector2 beginPosition;

	private bool isBeginPending = false;

	/// <summary>
	/// The windows set themselves up here, on Start; DoDisable and OnOverAnimComplete tell them of
	/// closing. The base has nothing to do in them.
	/// </summary>
	protected virtual void init()
	{
	}

	protected virtual void begin()
	{
		transform.localPosition = new Vector3(beginPosition.x, beginPosition.y, transform.localPosition.z);
	}

	void OnEnable()
	{
		isBeginPending = true;
	}

	protected virtual void Start()
	{
		init();
	}

	protected virtual void Update()
	{
		if (isBeginPending)
		{
			isBeginPending = false;
			begin();
		}
	}

	protected virtual void OnDisable()
	{
		isBeginPending = false;
	}

	public virtual void DoDisable()
	{
	}

	public virtual void OnOverAnimComplete()
	{
	}

	/// <summary>
	/// Closes the window; with isOverAnim the closing is reported as finished too.
	/// </summary>
	public void HideWindow(bool isOverAnim)
	{
		DoDisable();
		if (isOverAnim)
		{
			OnOverAnimComplete();
		}
		hideWindow();
	}

	public void hideWindow()
	{
		if (DestroyWhenClose)
		{
			Destroy(gameObject);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Gives the window a full-screen collider so taps behind it are swallowed.
	/// </summary>
	public void SetWindowCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null)
		{
			box = gameObject.AddComponent<BoxCollider>();
		}
		box.size = new Vector3(Screen.width, Screen.height, 1f);
	}

	public virtual void ButtonEventBase(GameObject button)
	{
		buttonEventBase(button.name);
	}

	public virtual void buttonEventBase(string gameObjName)
	{
		Debug.Log(name + " button " + gameObjName);
	}
}
