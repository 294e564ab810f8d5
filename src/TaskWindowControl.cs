using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the task window.
/// </summary>
public class TaskWindowControl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(TaskWindowControl).ToString();
	}

	public void ProofOpenWindow(bool isOpen)
	{
		throw new NotImplementedException();
	}
}
