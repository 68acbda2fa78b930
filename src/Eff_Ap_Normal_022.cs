/*
 * Resets its position and restarts its first child, plays the enter sound, then runs two timed
 * stages through Move_One and Move_Two. The event flag is set when the second stage begins. The
 * object is hidden and btg cleared once both stages finish, with no GetEndTimer check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_022 : EffectBase
{
    [SerializeField]
    float[] limitTimes = new float[] { 
        0.5f
        , 2.5f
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

        Transform trs_ = null;

        // The effect is placed at its parent's origin before anything is shown.
        transform.localPosition = Vector3.zero;
        // Turning child 0 off and then on makes Unity run its disable and enable callbacks again,
        // even if it was already active. This requires the object to have at least one child.
        trs_ = gameObject.transform.GetChild(0);
        trs_.gameObject.SetActive(false);
        trs_ = gameObject.transform.GetChild(0);
        trs_.gameObject.SetActive(true);

        //初回のSE流して初露払いしている
        ConnectControl.self.StartSe(SoundConfig.SE_Type.ENTER_EFFECT_22);
        yield return StartCoroutine(Move_One(baseTime_, limitItera_));
        // With the defaults 0.5 and 2.5, the event fires at 0.5 s and the object hides at 3 s.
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

        SetIsEvent(true);

        yield return new WaitForSeconds(limitTime_);
        
        yield break;
    }

}
