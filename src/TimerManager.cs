/*
 * Runs registered callbacks on each Update. AddUpdateEvent marks an entry live and lists it once,
 * ReMoveUpdateEvent only clears the flag, and Update calls live entries and prunes dead or null
 * ones. Initialize must run first; after Dispose the list is null and Update does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpdateEventParameter
{
	public Action UpdateEvent;
	
	public bool IsLive;
	
	public UpdateEventParameter(Action updateEvent)
	{
		this.UpdateEvent = updateEvent;
	}
}

public class TimerManager : pvz_monobase, IDisposable, ManagerInterface
{
	private List<UpdateEventParameter> DoUpdateEvent;
	
	public void Initialize()
	{
		DoUpdateEvent = new List<UpdateEventParameter>();
	}
	
	public void Dispose()
	{
		if(DoUpdateEvent != null)
		{
			DoUpdateEvent.Clear();
			DoUpdateEvent = null;
		}
	}
	
	public void ReMoveUpdateEvent(UpdateEventParameter updateEvent)
	{
		if(updateEvent != null && DoUpdateEvent.Contains(updateEvent))
		{
			updateEvent.IsLive = false;
		}
	}
	
	public void AddUpdateEvent(UpdateEventParameter updateEvent)
	{
		if(updateEvent != null)
		{
			// An entry removed but still listed is made live again, not added twice.
			updateEvent.IsLive = true;
			if(!DoUpdateEvent.Contains(updateEvent))
			{
				DoUpdateEvent.Add(updateEvent);
			}
		}
	}
	
	private void Update()
	{
		if(DoUpdateEvent != null)
		{
			// Walking backwards lets RemoveAt drop an entry without skipping the next one. An
			// entry added during the pass lands past i and first runs on the next call.
			for(int i = DoUpdateEvent.Count - 1;i >= 0;i--)
			{
				if(DoUpdateEvent[i] != null && DoUpdateEvent[i].IsLive)
				{
					DoUpdateEvent[i].UpdateEvent();
				}
				else
				{
					DoUpdateEvent.RemoveAt(i);
				}
			}
		}
	}
}
