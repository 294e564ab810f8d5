/// <summary>
/// Swaps the plant ranking window with the main window. OpenRankWindow opens the ranking window,
/// hands it the ranking data and then closes the main window, while OpenMainWindow reopens the main
/// window when the ranking's return button is used. CloseWindow hides the window kept from the last
/// OpenRankWindow, so that call must come first.
/// </summary>
public class PlantRankWindowControl : ControlBase {
    private PlantRankWindow plantRank;
    private OrganismRankNetData organismRankNetData;

    protected override void Init()
    {
        base.Init();
    }

    public override string GetControlName()
    {
        return typeof(PlantRankWindowControl).ToString();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        plantRank.HideWindow(true);
    }

    /// <summary>
    /// 打开植物排名窗口
    /// </summary>
    public void OpenRankWindow(OrganismRankNetData rankdata)
    {
		plantRank = GameManager.GetInstance().NGUIManager.OpenWindow<PlantRankWindow>( "PlantRankWindow" );
        plantRank.InitPlantRankWindow(rankdata);
        CloseMainWindow();
    }

    /// <summary>
    /// 关闭主页面
    /// </summary>
    private void CloseMainWindow()
    {
        MainWindowControl control = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        control.CloseWindow();
    }


    /// <summary>
    /// 开启个人信息窗口
    /// </summary>
    public void OpenMainWindow()
    {
        MainWindowControl control = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        control.OpenWindow();
    }


}
