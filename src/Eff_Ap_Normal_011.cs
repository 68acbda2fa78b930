/*
 * Plays a sound, then runs two sub-coroutines in order through nested yields. Move_One only waits
 * limitTimes[0] seconds. Move_Two sets the event flag and then waits limitTimes[1]. Only after
 * both does the object hide itself and clear btg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_011 : EffectBase
{
    [SerializeField]
    float[] limitTimes = new float[] { 
        2f
        , 1f
    };

    void Awake()
    {
        //アクションは最初に設定して下さい
        action = new EffectAction(StartCor);
    }

    void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }

    IEnumerator EffectMove()
    {
        //できるだけ共通の記法にしてください
        float baseTime_ = 0;
        
        int limitItera_ = 0;

        ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_DARK_ALL);
        yield return StartCoroutine(Move_One(baseTime_, limitItera_));
        // limitItera_ walks limitTimes in order, so the array needs at least two entries. With the
        // defaults, the event fires at 2 s and the effect ends at 3 s.
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;

        yield return StartCoroutine(Move_Two(baseTime_, limitItera_));
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;

        gameObject.SetActive(false);
        btg = null;
        yield break;
    }
   
    IEnumerator Move_One(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        yield return new WaitForSeconds(limitTime_);

        yield break;
    }

    IEnumerator Move_Two(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        // The flag is set before this stage's wait, at the start of the second stage.
        SetIsEvent(true);

        yield return new WaitForSeconds(limitTime_);
        
        yield break;
    }

}
