using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    public UILabel lblFPS;
    public UIButton btnFPS;
    public FrameCounter frameCounter;
    
    void Awake()
    {
        #if UNITY_EDITOR
        #elif UNITY_ANDROID
        if (!UnityEngine.Debug.isDebugBuild) {
            btnFPS.gameObject.SetActive(false);
        }
        #else
        if (!UnityEngine.Debug.isDebugBuild) {
            btnFPS.gameObject.SetActive(false);
        }
        #endif
    }

    public void OnClockFPS()
    {
        lblFPS.gameObject.SetActive(!lblFPS.gameObject.activeSelf);
    }

    void Start()
    {
    }

    void Update()
    {
        if (frameCounter && frameCounter.isFpsUpdate()) {
            float fps_ = frameCounter.GetFps();
            lblFPS.text = "FPS:" + fps_ + "\n" + (UnityEngine.Profiler.usedHeapSize / (1024 * 1024)) + " / " + SystemInfo.systemMemorySize + " MB";
            if (frameCounter.IsFast()) {
                lblFPS.color = Color.blue;
            }
            else if (frameCounter.IsSlow()) {
                lblFPS.color = Color.red;
            }
            else {
                lblFPS.color = Color.white;
            }
        }
    }
}
