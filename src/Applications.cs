/*
 * Boots and tears down the game from one scene object. Awake copies the inspector's build mode and
 * ads flag into static fields that other classes read, and Start initializes each subsystem in a
 * fixed order, loading game data before audio, objects, camera and graphics. OnDestroy releases
 * them again.
 */
using UnityEngine;

public class Applications : MonoBehaviour {
    public static eGAMEBUILD g_BuildMode_ = eGAMEBUILD.Real;
    [SerializeField]
    private eGAMEBUILD mode_ = eGAMEBUILD.Real;
    public static bool g_UnityAds_ = false;
    [SerializeField]
    private bool unityAds_ = true;

    private static Applications instance_ = null;
    public static Applications Instance
    {
        get
        {
            if (null == instance_)
            {
                // Looks the component up in the scene once and caches it; it stays null if the
                // scene has none.
                instance_ = GameObject.FindObjectOfType(typeof(Applications)) as Applications;
            }
            return instance_;
        }
    }
    // Use this for initialization
    void Awake()
    {
        g_BuildMode_ = mode_;
        g_UnityAds_ = unityAds_;
        // vSync must be off for targetFrameRate to take effect.
        QualitySettings.vSyncCount = 0;
        useGUILayout = false;
        Application.targetFrameRate = 60;
    }
    void Start()
    {
        GameSystem.Instance.Init();
        // The table is initialized before GameDataLoad fills it, and the later managers start only
        // after the data is loaded.
        DataTable.Instance.Init();
        DataTable.Instance.GameDataLoad();
        AudioManager.Instance.Init();
        ObjectManager.Instance.Init();
        CameraManager.Instance.Init();
        GraphicSystem.Instance.Init();
        
        UnityAdsCustom.Inst.Init();
        Listener.Inst.Init();
    }


    void OnApplicationQuit()
    {
        Application.Quit();
    }
    void OnApplicationPause(bool pauseStatus)
    {

    }

    void OnDestroy()
    {
        GameSystem.Instance.Destroy();
        DataTable.Instance.Destroy();
        AudioManager.Instance.Destroy();
        GraphicSystem.Instance.Destroy();
        ObjectManager.Instance.Destroy();
        CameraManager.Instance.Destroy();
        UnityAdsCustom.Inst.Terminate();
        Listener.Inst.Terminate();
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}
