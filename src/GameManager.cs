using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene object that owns every manager. Awake makes the managers, reads the settings and
/// registers one instance of each control; Start initialises the other managers, loads the player
/// and the warehouse from the server and then opens the main window with the title bar.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager instance;

	public GameSettingManager GameSettingManager;
	public LanguageManager LanguageManager;
	public NetWorkManager NetWorkManager;
	public WindowEventManager WindowEventManager;
	public NGUIManager NGUIManager;
	public UIControlManager UIControlManager;
	public PlayerManager PlayerManager;
	public WareHouseManager WareHouseManager;
	public ToolManager ToolManager;
	public ToolExchangeManager ToolExchangeManager;
	public VipInfoManager VipInfoManager;
	public OrganismManager OrganismManager;
	public FuBenManager FuBenManager;
	public TaskManager TaskManager;
	public BattleManager BattleManager;
	public TimerManager TimerManager;
	public AudioManagerMono AudioManager;
	public pvz_plantform PlateForm;

	/// <summary>
	/// In the order they are initialised; disposed in reverse.
	/// </summary>
	private List<ManagerInterface> managers;
	private List<ControlBase> controls = new List<ControlBase>();

	public static GameManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		// The settings are read at once, so whoever made this object can still change them before
		// Start sends the first request.
		GameSettingManager = new GameSettingManager();
		GameSettingManager.Initialize();
		LanguageManager = new LanguageManager();
		NetWorkManager = new NetWorkManager();
		WindowEventManager = new WindowEventManager();
		NGUIManager = new NGUIManager();
		UIControlManager = new UIControlManager();
		PlayerManager = new PlayerManager();
		WareHouseManager = new WareHouseManager();
		ToolManager = new ToolManager();
		ToolExchangeManager = new ToolExchangeManager();
		VipInfoManager = new VipInfoManager();
		OrganismManager = new OrganismManager();
		FuBenManager = new FuBenManager();
		TaskManager = new TaskManager();
		BattleManager = new BattleManager();
		TimerManager = gameObject.AddComponent<TimerManager>();

		GameObject audio = new GameObject("AudioManager");
		audio.transform.parent = transform;
		AudioManager = audio.AddComponent<AudioManagerMono>();
		gameObject.AddComponent<Android_SDK_Manager>();

		UIControlManager.Initialize();
		RegisterControls();

		managers = new List<ManagerInterface>
		{
			LanguageManager, NetWorkManager, WindowEventManager, NGUIManager, PlayerManager, WareHouseManager,
			ToolManager, ToolExchangeManager, VipInfoManager, OrganismManager, FuBenManager, TimerManager,
			TaskManager, BattleManager
		};
	}

	void Start()
	{
		foreach (ManagerInterface manager in managers)
		{
			manager.Initialize();
		}
		PlateForm = GameSettingManager.Platform;

		NetWorkManager.CleanNetNodeList();
		NetWorkManager.SetFullScreentLoading(true);
		PlayerManager.CreateGetPlayerInfoRequest(null);
		(UIControlManager.GetControl<GrowUpStoreWindowControl>() as GrowUpStoreWindowControl).CreateGrowUpStoreRequest(null);
		WareHouseManager.CreateGetWareHouseInfoRequest(delegate(object obj)
		{
			UIControlManager.GetControl<MainWindowControl>().OpenWindow();
			UIControlManager.GetControl<TitleWindowControl>().OpenWindow();
		});
		NetWorkManager.BeginNetNodeList();
	}

	/// <summary>
	/// One instance of every control class of the game, so each keeps its state between calls.
	/// </summary>
	private void RegisterControls()
	{
		foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
		{
			if (type.IsSubclassOf(typeof(ControlBase)) && !type.IsAbstract)
			{
				ControlBase control = Activator.CreateInstance(type) as ControlBase;
				UIControlManager.AddControl(control);
				controls.Add(control);
			}
		}
	}

	/// <summary>
	/// The controls registered at start; NetWorkManager hands them the server replies.
	/// </summary>
	public List<ControlBase> GetRegisteredControls()
	{
		return controls;
	}

	void OnDestroy()
	{
		if (managers != null)
		{
			for (int i = managers.Count - 1; i >= 0; i--)
			{
				managers[i].Dispose();
			}
			GameSettingManager.Dispose();
			// Last, because closing the windows of controls that never opened one fails.
			UIControlManager.Dispose();
		}
		if (instance == this)
		{
			instance = null;
		}
	}
}
