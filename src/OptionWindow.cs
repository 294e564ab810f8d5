using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A confirm dialog with OK and Cancel.
/// </summary>
public class OptionWindow : NGUI_windowBase
{
	public Action OnClickOkEvent;
	public Action OnClickCancelEvent;

	public void InitOptionWindow(string message, string okText, string cancelText)
	{
		throw new NotImplementedException();
	}
}
