using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A confirm dialog with OK and Cancel: each runs its event, set by the opener after
/// InitOptionWindow, and closes the dialog.
/// </summary>
public class OptionWindow : NGUI_windowBase
{
	public UILabel messageLabel;
	public UILabel okLabel;
	public UILabel cancelLabel;

	public Action OnClickOkEvent;
	public Action OnClickCancelEvent;

	/// <summary>
	/// A null okText or cancelText keeps the button's caption.
	/// </summary>
	public void InitOptionWindow(string message, string okText, string cancelText)
	{
		SetWindowCollider();
		OnClickOkEvent = null;
		OnClickCancelEvent = null;
		messageLabel.text = message;
		if (okText != null)
		{
			okLabel.text = okText;
		}
		if (cancelText != null)
		{
			cancelLabel.text = cancelText;
		}
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		switch (gameObjName)
		{
			case "OkButton":
				Close(OnClickOkEvent);
				break;
			case "CancelButton":
				Close(OnClickCancelEvent);
				break;
		}
	}

	/// <summary>
	/// Closes first, so an event that opens the dialog again keeps it open.
	/// </summary>
	private void Close(Action clickEvent)
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		HideWindow(true);
		if (clickEvent != null)
		{
			clickEvent();
		}
	}
}
