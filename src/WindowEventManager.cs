/*
 * Keeps all UI message handlers in one multicast delegate. Registering adds to it, DispatchMessage
 * calls every handler in registration order, and Initialize and Dispose drop them all.
 */
using System;

/// <summary>
/// Passes window messages to every handler registered for them.
/// </summary>
public class WindowEventManager : IDisposable, ManagerInterface
{
	private UIEventMessageHandle uiMessageHandle;

	public void Initialize()
	{
		uiMessageHandle = null;
	}

	public void Dispose()
	{
		uiMessageHandle = null;
	}

	public void RegisterUIMessage(UIEventMessageHandle handle)
	{
		uiMessageHandle += handle;
	}

	public void UnRegisterUIMessage(UIEventMessageHandle handle)
	{
		uiMessageHandle -= handle;
	}

	public void DispatchMessage(NGUIMessage message)
	{
		if (uiMessageHandle != null)
		{
			uiMessageHandle(message);
		}
	}
}
