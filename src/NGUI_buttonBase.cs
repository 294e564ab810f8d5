using UnityEngine;

/// <summary>
/// A clickable part of a window: NGUI's click reaches DoClickEvent, which reports it to the window
/// the button belongs to (by default the nearest window above it).
/// </summary>
public class NGUI_buttonBase : pvz_monobase
{
	public NGUI_windowBase fatherWindow;

	void OnClick()
	{
		DoClickEvent();
	}

	public virtual void DoClickEvent()
	{
		if (fatherWindow == null)
		{
			Transform parent = transform.parent;
			while (parent != null && fatherWindow == null)
			{
				fatherWindow = parent.GetComponent<NGUI_windowBase>();
				parent = parent.parent;
			}
		}
		if (fatherWindow != null)
		{
			fatherWindow.ButtonEventBase(gameObject);
		}
	}
}
