/*
 * Persistent bootstrap singleton for the app. Awake keeps this object and the UI root alive across
 * scene loads. Start begins StartApp, which awaits all data tables before setting the UI roots and
 * camera and opening the Main scene. Pause and quit save game data through GameManager and then
 * raise the matching EventManager events.
 */
using System;
using UnityEngine;

public class GameApp : SingletonMono<GameApp>
{
    [SerializeField] private bool IsOpenAllLog = true;
    [SerializeField] private bool IsOpenAndroidLog = true;
    [SerializeField] private bool IsOpenIosLog = true;

    [SerializeField] private Transform UIRoot;
    [SerializeField] private RectTransform _ViewRoot;
    [SerializeField] private RectTransform _PopupRoot;
    [SerializeField] private Camera _UICamera;
    public bool isDebugLevel;
    public int DebugLevelId=1;

    protected void Awake()
    {
        //全局单例 
        DontDestroyOnLoad(this.gameObject);

        // UIRoot is kept separately because it is not parented under this object.
        DontDestroyOnLoad(UIRoot.gameObject);

    }

    protected void Start()
    {
        this.StartApp();
    }
    
    private async void StartApp()
    {
        //加载module 数据表格

        await DataModuleManger.getInstance.RegisterDataModule();

        UIManager.getInstance.SetRoot(_ViewRoot, _PopupRoot);
        UIManager.getInstance.SetCamera(_UICamera);

        //打开主页
        SceneManager.Instance.GoToScene(SceneName.Main);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        //是否保存数据
        if (pauseStatus)
        {
            GameManager.Instance.OnSerializable();
        }
        EventManager.TriggerOnApplicationPause(pauseStatus);
    }

    private void OnApplicationQuit()
    {
        // Saving comes before the quit event, so listeners run after the data is written.
        GameManager.Instance.OnSerializable();
        EventManager.TriggerOnApplicationQuit();
    }

}
