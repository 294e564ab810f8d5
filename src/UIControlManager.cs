/*
 * Keeps a registry of UI controls keyed by control name, creating instances by reflection when
 * asked for a name or type. AddControl registers controls, the GetControl overloads look them up
 * or create them, and the DestoryControl overloads dispose and unregister them. Dispose closes and
 * disposes every registered control, then empties the registry.
 */
using System;
using System.Collections.Generic;


public class UIControlManager : IDisposable,ManagerInterface
{
	#region Private Variables

	private Dictionary<string,ControlBase> controls;
	#endregion
	
	#region Manager Interface
	public void Initialize()
	{
		controls = new Dictionary<string,ControlBase>();
	}
	public void Dispose()
	{
		if(controls != null && controls.Count > 0)
		{
			foreach(ControlBase control in controls.Values)
			{
				if(control!=null)
				{
					control.CloseWindow();
					control.Dispose();
				}else
				{
					controls.Remove(control.GetControlName());
				}
			}
			controls.Clear();
		}
	}
	#endregion
	#region Public Interface
	public void AddControl(ControlBase control)
	{
		if(control == null || string.IsNullOrEmpty(control.GetControlName()))
			throw new Exception("the control name is null...");
		// Dictionary.Add throws if a control with the same name is already registered.
		controls.Add(control.GetControlName(), control);
	}
	
	public ControlBase CreateControl(string controlName)
	{
		// Type.GetType needs a name it can resolve; an unresolved name gives a null type, and
		// CreateInstance then throws.
		Type type = Type.GetType(controlName);
		return Activator.CreateInstance(type) as ControlBase;
	}
	
	public ControlBase CreateControl<T>()
	{
		// The type's full name is the lookup key, so a registered control is found only when it
		// was added under that same name. A new instance is returned without being registered.
		ControlBase control = GetControl(typeof(T).ToString());
		if(control == null)
		{
			if(typeof(T).IsSubclassOf(typeof(ControlBase)))
			{
				control = Activator.CreateInstance(typeof(T)) as ControlBase;
			}
			else
				throw new Exception("the class " + typeof(T).ToString() + " is not subclass of ControlBase");
		}
		return control;
	}
	
	public ControlBase GetControl<T>()
	{
		if(typeof(T).IsSubclassOf(typeof(ControlBase)))
			return GetControl(typeof(T).ToString());
		else
			throw new Exception("the class " + typeof(T).ToString() + " is not subclass of ControlBase");
	}
	public ControlBase GetControl(string  controlName)
	{
		if(controls.ContainsKey(controlName))
		{
			return controls[controlName];
		}
		// An unregistered name yields a fresh instance that is not stored in controls.
		return CreateControl(controlName);
	}
	
	public void DestoryControl(string controlName)
	{
		if(controls.ContainsKey(controlName))
		{
			controls[controlName].Dispose();
			controls.Remove(controlName);
		}
	}
	
	public void DestoryControl(ControlBase control)
	{		
		// Unlike the string overload, there is no existence check; the control is disposed even if
		// it was not registered.
		controls.Remove(control.GetControlName());
		control.Dispose();
	}
	
	#endregion
}
