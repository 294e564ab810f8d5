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

	public ControlBase()
	{
		Init();
	}

	/// <summary>
	/// The controls set themselves up here; the base has nothing to set up.
	/// </summary>
	protected virtual void Init()
	{
	}

	public virtual string GetControlName()
	{
		return GetType().ToString();
	}

	/// <summary>
	/// The controls open, close and release their windows in these; the base holds no window.
	/// </summary>
	public virtual void OpenWindow()
	{
	}

	public virtual void CloseWindow()
	{
	}

	public virtual void Dispose()
	{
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
