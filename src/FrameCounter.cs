/*
 * Measures frame rate and keeps a logical frame count stepping at 30 per second. Each Update
 * recomputes fps every half second of real time, records whether the frame was slow in a ten-entry
 * ring buffer, and advances the frame counter either by one fixed step or by elapsed time. The
 * getters read whatever the last Update left, and Reset, called from Start, clears everything.
 */
using UnityEngine;

public class FrameCounter : MonoBehaviour {
    private int mFrameCounter = 0;
    private float realFrameCounter = 0;
    private int[] mFrameSlow = new int[10];
    private int mFrameSlowIndex = 0;
    private bool mFrameSlowFlag = false;
    private bool mFrameUpdate = false;
    private float mFrameDelta = 0;

    //FPS計測用
    private float updateInterval = 0.5f;        //FPSを再計算する間隔を秒で指定
    private float lastInterval;                 //最後に値を更新した時間
    private int frames = 0;                     //直前のintervalからのFPS
    float fps;                                  //FPS

    public bool IsSlow()
    {
        return mFrameSlowFlag;
    }

    public bool IsFast()
    {
        return fps > 31.0f;
    }

    /// <summary>
    /// True in the frame where fps was just recomputed, because Update zeroes frames at that point;
    /// it is also true right after Reset.
    /// </summary>
    public bool isFpsUpdate()
    {
        return (frames == 0);
    }

    public float GetFps()
    {
        return fps;
    }

    public bool IsFrameUpdate()
    {
        return mFrameUpdate;
    }

	void Start () {
        Reset();
	}

    public void Reset()
    {
        mFrameCounter = 0;
        realFrameCounter = 0;
        for (int i = 0; i < mFrameSlow.Length; i++) {
            mFrameSlow[i] = 0;
        }
        mFrameSlowIndex = 0;
        mFrameSlowFlag = false;
        mFrameDelta = 0.0f;

        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void Update ()
    {
        frames++;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval) {
            fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }

        // A frame counts as slow when deltaTime is at least 1/29 s; for example, 0.035 s gives
        // 1.015.
        if (Time.deltaTime * 29 >= 1) {
            mFrameSlow[mFrameSlowIndex] = 1;
        }
        else {
            mFrameSlow[mFrameSlowIndex] = 0;
        }

        mFrameSlowIndex++;
        if (mFrameSlowIndex >= mFrameSlow.Length) {
            mFrameSlowIndex = 0;
        }

        int mFrameSlowSum = 0;
        foreach (int slow in mFrameSlow) {
            mFrameSlowSum += slow;
        }

        // When more than 8 of the last 10 frames were slow, the counter steps exactly one frame
        // and the fractional counter snaps to it. Otherwise it advances by deltaTime*30, so 0.02 s
        // adds 0.6, and an update is reported only when the integer part grows.
        if (mFrameSlowSum > 8) {
            mFrameCounter++;
            mFrameDelta = 1.0f;

            mFrameSlowFlag = true;
            mFrameUpdate = true;

            realFrameCounter = mFrameCounter;
        }
        else {
            mFrameDelta = Time.deltaTime * 30;
            realFrameCounter += mFrameDelta;
            
            mFrameSlowFlag = false;

            int oldFrameCounter = mFrameCounter;
            mFrameCounter = (int)realFrameCounter;
            mFrameUpdate = oldFrameCounter < mFrameCounter;
        }
    }

    public int GetFrame()
    {
        return mFrameCounter;
    }

    public float GetRealFrame()
    {
        return realFrameCounter;
    }

    public float GetFrameDelta()
    {
        return mFrameDelta;
    }
}
