/*
 * Keeps the player's growth, daily and activity task lists in step with the server. Initialize
 * loads two task configs and subscribes to UI, network and level-change events. GetTaskList sends
 * request 200, and NetMessageRecieveEvent parses the reply: each task is looked up in a config,
 * given its status and progress, sorted into one of three dictionaries, and then listeners fire.
 * UpdateTaskStatus (202) and GetTaskAward (201) send their own requests, and each handled reply
 * triggers a new list fetch. Dispose undoes the subscriptions made in Initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class TaskManager : IDisposable, ManagerInterface
{
	private TaskConfig taskConfig;
	/// <summary>
	/// Loaded with TaskType.ActiveTask and consulted only for task IDs 3000 to 4000.
	/// </summary>
	private TaskConfig taskActConfig;
	private TaskListDelegate tlistDele;
	private Task_GoDelegate task_godelegate;	
	/// <summary>
	/// Created on the first AddTaskToChooseList call, so it is null until then.
	/// </summary>
	private Dictionary<int,TaskInfo> choosetaskList;
	/// <summary>
	/// Called with the result of IsExistNewTask after every successful list reply.
	/// </summary>
	private Action<bool> onExistNewTaskDelegate;
	private Action<bool> onOpenWindow;
	/// <summary>
	/// One-shot listeners: invoked after the next successful list reply and then set to null.
	/// </summary>
	private Action<object> taskListChangeDelegate;
	private Dictionary<int,TaskInfo> grouthTaskList;
	private Dictionary<int,TaskInfo> dailyTaskList;
	private Dictionary<int,TaskInfo> activeTaskList;
	/// <summary>
	/// Set to true after a successful award reply.
	/// </summary>
	private bool isSuccessAward = false;
	private bool isUpdateTaskStatus = false;
	/// <summary>
	/// Scratch field reused for each entry while a list reply is parsed.
	/// </summary>
	private TaskInfo  task;

	public Dictionary<int,TaskInfo> GrouthTaskList {			
		get { return grouthTaskList; }	
	}
	public Dictionary<int,TaskInfo> DailyTaskList {			
		get { return dailyTaskList; }
	}
	public Dictionary<int,TaskInfo> ActiveTaskList {			
		get { return activeTaskList; }
	}
	public bool IsSuccessAward {			
		get { return isSuccessAward; }
	}
	public bool IsUpdateTaskStatus {
		get { return isUpdateTaskStatus; }
		
	}
	public void RegisterEvent(TaskEventEnum taskEventEnum, Action<bool> OnTaskChangeStateEvent) {
		// Only TaskListChange and OpenTaskWindow are handled; any other enum value is ignored
		// without error.
		switch (taskEventEnum) {
		case TaskEventEnum.TaskListChange:
			onExistNewTaskDelegate += OnTaskChangeStateEvent;
			break;
		case TaskEventEnum.OpenTaskWindow:
			onOpenWindow += OnTaskChangeStateEvent;
			break;
		}
	}
	public void UnRegistEvent(TaskEventEnum taskEventEnum, Action<bool> OnTaskChangeStateEvent) {
		switch (taskEventEnum) {
		case TaskEventEnum.TaskListChange:
			onExistNewTaskDelegate -= OnTaskChangeStateEvent;
			break;
		case TaskEventEnum.OpenTaskWindow:
			onOpenWindow -= OnTaskChangeStateEvent;
			break;
		}
	}
	public void RegistTaskListChangeList(Action<object> effectTaskListEvent) {
			taskListChangeDelegate += effectTaskListEvent;
	}
	public void UnRegistTaskListChangeList(Action<object> effectTaskListEvent) {
		taskListChangeDelegate -= effectTaskListEvent;
	}

	public void Initialize()
	{
		// Each dictionary and config is created only when null, so a repeated call keeps the same
		// objects but reloads both configs.
		if(GrouthTaskList==null)
		{
			grouthTaskList = new Dictionary<int,TaskInfo>();
		}
		if(DailyTaskList==null)
		{
			dailyTaskList = new Dictionary<int,TaskInfo>();
		}
		
		if(ActiveTaskList==null)
		{
			activeTaskList = new Dictionary<int,TaskInfo>();
		}
		if(taskConfig==null)
		{
			taskConfig = new TaskConfig();
		}
		if(taskActConfig==null)
		{
			taskActConfig = new TaskConfig();
		}
		taskConfig.LoadConfig();
		//加载活动任务
		taskActConfig.LoadConfig(TaskType.ActiveTask);
		GameManager.GetInstance().WindowEventManager.RegisterUIMessage(OnRecieveUIMessageHandle);
		GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(NetMessageRecieveEvent);
		// A player level change refetches the task list; Dispose removes this subscription.
		GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.LevelChange,OnTaskListChange);
	}

	public void Dispose()
	{
		// The dictionaries are cleared but kept, so GetTaskInfoById returns null afterwards
		// instead of failing.
		if(taskConfig!=null)
		{
			taskConfig.Dispose();
		}
		if(taskActConfig!=null)
		{
			taskActConfig.Dispose();			
		}
		if(GrouthTaskList!=null)
		{
			GrouthTaskList.Clear();			
		}
		if(DailyTaskList!=null)
		{
			DailyTaskList.Clear();			
		}
		if(ActiveTaskList!=null)
		{
			ActiveTaskList.Clear();			
		}
		
		GameManager.GetInstance().WindowEventManager.UnRegisterUIMessage(OnRecieveUIMessageHandle);
		GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(NetMessageRecieveEvent);
		GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.LevelChange,OnTaskListChange);
	}

	public void OnRecieveUIMessageHandle(NGUIMessage message)
	{
		if (message.SourceWindowName == string.Empty && message.windowMessageType == net_state.ok)
		{
			
		}
	}
	void OnTaskListChange(PlayerDataClass.PlayerInfo playerInfo, PlayerEventEnum playerEvent)
	{			
		GetTaskList();
	}
	/// <summary>
	/// Returns null for an unknown ID or for a type outside the three handled ones; Initialize must
	/// have created the dictionaries first.
	/// </summary>
	public TaskInfo GetTaskInfoById(TaskType taskType,int taskId)
	{ 	
		switch(taskType)
		{
		case TaskType.DailyTask:
			if(DailyTaskList.ContainsKey(taskId))
			{
				return DailyTaskList[taskId];
			}
			break;
		case TaskType.ActiveTask:
			if(ActiveTaskList.ContainsKey(taskId))
			{
				return ActiveTaskList[taskId];
			}
			break;
		case TaskType.GrouthTask:
			if(GrouthTaskList.ContainsKey(taskId))
			{
				return  GrouthTaskList[taskId];
			}
			break;
		}
		return null;
	}
	public NetRequestNode CreateGetAllTaskDataRequestNode()
	{
		string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/task/TaskList";
		Hashtable ht = new Hashtable ();
		ht.Add ("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);			
		// ID 200 is how NetMessageRecieveEvent recognises the list reply.
		return GameManager.GetInstance().NetWorkManager.CreateNetNode (null,"TaskList", 200, url, ht);
	}
	public void GetTaskList()
	{
		// The list request runs with full-screen loading switched off.
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		CreateGetAllTaskDataRequestNode();
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}
	void TaskClassficationHandle(TaskInfo task)
	{
		// task_type 1, 2 and 3 go to growth, daily and activity; any other type is dropped
		// silently. A second task with the same ID in one reply throws, which stops the parse.
		switch(task.task_type)
		{
		case 1:				
			if(!GrouthTaskList.ContainsKey(task.task_id))
			{
				GrouthTaskList.Add(task.task_id,task);
			}else
			{
				throw new Exception("There exist two same task :"+task.task_id);
			}
			break;
		case 2:
			if(!DailyTaskList.ContainsKey(task.task_id))
			{
				DailyTaskList.Add(task.task_id,task);
			}else
			{
				throw new Exception("There exist two same task :"+task.task_id);
			}				
			break;
		case 3:
			if(!ActiveTaskList.ContainsKey(task.task_id))
			{
				ActiveTaskList.Add(task.task_id,task);
			}else
			{
				throw new Exception("There exist two same task :"+task.task_id);
			}				
			break;
		}
	}
	void NetMessageRecieveEvent(NetRequestNode netRequest, net_state state)
	{			
		// The lists are cleared only once the reply is checked, so a failed fetch keeps them.
		if (netRequest.ID == 200)
		{
			if(GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
			{
				grouthTaskList.Clear();
				dailyTaskList.Clear();
				activeTaskList.Clear();
				TaskInfoNetData taskInfoNetData = JsonMapper.ToObject<TaskInfoNetData>(netRequest.FormatResultText);
				foreach(SomeTaskInfoNetData someTaskInfoNetData in taskInfoNetData.task_list)
				{	
					//加载任务数据时分两个配置文件获取
					if(someTaskInfoNetData.task_id>=3000&&someTaskInfoNetData.task_id<=4000){
						task = taskActConfig.GetTaskInfoById(someTaskInfoNetData.task_id);
					}else{
						task = taskConfig.GetTaskInfoById(someTaskInfoNetData.task_id);
					}
					if(task!=null)
					{
						// Status and progress arrive as numbers but are stored as strings, which
						// IsExistNewTask compares as text.
						task.task_status = someTaskInfoNetData.task_status.ToString();
						task.task_prog = someTaskInfoNetData.task_prog.ToString();
						TaskClassficationHandle(task);
					}
				}
				if(netRequest.onLoadRequestFinish != null)
				{
					netRequest.onLoadRequestFinish(null);
				}
				if(onExistNewTaskDelegate!=null)
				{
					onExistNewTaskDelegate(IsExistNewTask());
				}
				if(onOpenWindow!=null)
				{
					
					// Listeners get true, then the task window's ProofOpenWindow handler is
					// unregistered, so that handler fires for this one reply only.
					onOpenWindow(true);
					TaskWindowControl taskWindowControl = GameManager.GetInstance().UIControlManager.GetControl<TaskWindowControl>() as TaskWindowControl;							
					if(taskWindowControl!=null)
					{
						UnRegistEvent(TaskEventEnum.OpenTaskWindow,taskWindowControl.ProofOpenWindow);
					}
				}	
				
				if(taskListChangeDelegate!=null)
				{
					taskListChangeDelegate(null);		
					// Clearing after the call makes each listener added by
					// RegistTaskListChangeList, such as an award's finish callback, run exactly
					// once.
					taskListChangeDelegate = null;		
				}	
			}		
		}	
		//领取任务刷新状态
		if (netRequest.ID == 201)
		{
			Debug.Log(netRequest.ToString());
			// On success the list is refetched, and the caller's finish callback goes into
			// taskListChangeDelegate. It then runs only after the refreshed list is parsed, not on
			// this reply.
			if(GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
			{						
				isSuccessAward = true;		
				GetTaskList();
				RegistTaskListChangeList(netRequest.onLoadRequestFinish);										
			}	
		}
		//开始可领取任务，刷新状态
		if (netRequest.ID == 202)
		{
			Debug.Log(netRequest.ToString());
			// On success the caller's finish callback receives "-1" at once. The list is refetched
			// whether or not the check passes.
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
			{
				isUpdateTaskStatus = true;

				netRequest.onLoadRequestFinish("-1");
			}
			GetTaskList();
		}
	}

	public void AddTaskToChooseList(TaskInfo task)
	{
		// The first call creates the dictionary; adding a task whose ID is already chosen throws.
		if(choosetaskList==null)
		{
			choosetaskList = new Dictionary<int,TaskInfo>();
			choosetaskList.Add(task.task_id,task);
		}else
		{
			if(!choosetaskList.ContainsKey(task.task_id))
			{
				choosetaskList.Add(task.task_id,task);
			}else
			{
				throw new Exception("There exist two same task :"+task.task_id);
			}
		}
	}
	public void RemoveTaskFromChooseList(TaskInfo task)
	{
		// A null task or an uncreated list only logs and returns; removing an ID that is not
		// present does nothing.
		if(task==null)
		{
			Debug.Log("task is null");
			return;
		}
		Debug.Log("task id is   "+task.task_id);
		if(choosetaskList==null)
		{
			Debug.Log("choosetaskList is null");
			return;
		}
		choosetaskList.Remove(task.task_id);
	}
	public void ReceiveGotoMessageHandle(TaskInfo task,message_type mess)
	{	
	}

	public bool IsExistNewTask()
	{    
		// A task counts as new when its status is "0" or its progress text equals task_allprog,
		// for example prog "5" with allprog "5". The search covers growth, then daily, then
		// activity, and stops at the first match.
		foreach(int task_id in GrouthTaskList.Keys)
		{						
			if(GrouthTaskList[task_id].task_status =="0"||GrouthTaskList[task_id].task_prog==GrouthTaskList[task_id].task_allprog)
			{
				return true;
			}
		}
		foreach(int task_id in DailyTaskList.Keys)
		{					
			if(DailyTaskList[task_id].task_status =="0"||DailyTaskList[task_id].task_prog==DailyTaskList[task_id].task_allprog)
			{
				return true;
			}
		}
		foreach(int task_id in ActiveTaskList.Keys)
		{					
			if(ActiveTaskList[task_id].task_status =="0"||ActiveTaskList[task_id].task_prog==ActiveTaskList[task_id].task_allprog)
			{
				return true;
			}
		}
		return false;
	}	
	public void UpdateTaskStatus(TaskInfo task,Action<object> onUpdateTaskToIngFailEvent, Action<object> onUpdateTaskToIngScuess )
	{
		// Sends request 202 with task ID, type and cookie. The caller's callbacks replace the
		// node's error and finish handlers, and NetMessageRecieveEvent later calls the finish
		// handler with "-1".
		string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/task/TaskNewToIng";			
		Hashtable ht = new Hashtable ();
		ht.Add ("task_id", task.task_id);	
		ht.Add ("type", task.task_type);	
		ht.Add ("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);			
		NetRequestNode netRequest = GameManager.GetInstance().NetWorkManager.CreateNetNode ("TaskFromNewToIng", 202, url, ht);
		//重写onLoadRequestError 和 onLoadRequestFinish			
		netRequest.onLoadRequestError = onUpdateTaskToIngFailEvent;
		netRequest.onLoadRequestFinish = onUpdateTaskToIngScuess;
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.AddNetNodeToList(netRequest);
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}
	public void GetTaskAward(TaskInfo task, Action<object> onGetTaskAwardFailEvent, Action<object> onGetTaskAwardScuess )
	{		
		// Sends request 201. The caller's success callback is deferred until the refetched task
		// list has been parsed.
		string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/task/TaskAward";			
		Hashtable ht = new Hashtable ();
		ht.Add ("task_id", task.task_id);	
		ht.Add ("type", task.task_type);	
		ht.Add ("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);			
		NetRequestNode netRequest = GameManager.GetInstance().NetWorkManager.CreateNetNode ("TaskAward", 201, url, ht);

		//重写onLoadRequestError 和 onLoadRequestFinish			
		netRequest.onLoadRequestError = onGetTaskAwardFailEvent;
		netRequest.onLoadRequestFinish = onGetTaskAwardScuess;
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.AddNetNodeToList(netRequest);
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}
	private delegate void TaskListDelegate(TaskInfo task);
	private delegate TaskInfo Task_GoDelegate(string task_go);
}
