using System;
using UnityEngine;

/// <summary>
/// Base of the controls: a control owns one window, opens and closes it, and receives the server
/// replies meant for it. GameManager registers one instance of each control with UIControlManager.
/// </summary>
public class ControlBase : IControlBase, IDisposable
{
	/// <summary>
	/// A reply to a node created with this control as its owner reaches EventNetMessage only while
	/// this is true; replies to nodes without an owner reach every registered control.
	/// </summary>
	protected bool NeedRecieveNetMessage = false;

	/// <summary>
	/// True between OpenWindow and CloseWindow.
	/// </summary>
	protected bool isWindowOpen = false;

	public ControlBase()
	{
		Init();
	}

	protected virtual void Init()
	{
		isWindowOpen = false;
	}

	public virtual string GetControlName()
	{
		return GetType().ToString();
	}

	public virtual void OpenWindow()
	{
		isWindowOpen = true;
	}

	public virtual void CloseWindow()
	{
		isWindowOpen = false;
	}

	public virtual void Dispose()
	{
		isWindowOpen = false;
	}

	protected virtual void EventNetMessage(NetRequestNode netNode, net_state state)
	{
		Debug.Log(GetControlName() + " got " + netNode.description);
	}

	/// <summary>
	/// Called by NetWorkManager for every reply; passes it on to EventNetMessage when it is meant
	/// for this control.
	/// </summary>
	public void ReceiveNetMessage(NetRequestNode netNode, net_state state)
	{
		if (netNode.owner == null || (netNode.owner == this && NeedRecieveNetMessage))
		{
			EventNetMessage(netNode, state);
		}
	}
}
