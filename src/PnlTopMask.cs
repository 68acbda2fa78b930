/*
 * Fades a full-screen black mask panel in and out by driving the panel's alpha from coroutines.
 * Init stores the controller, sets the state to MAX so either first request is accepted, forces
 * full alpha and a black background, then hides the object. SwitchWindow starts a fade only when
 * the requested state differs from the stored one. Each running fade checks that state every frame
 * and stops once a newer request replaces it.
 */
using UnityEngine;
using System.Collections;

public class PnlTopMask : MonoBehaviour
{
   Coroutine cor;
   UIControl uiControl;

   [SerializeField] WINDOW window; 

   [SerializeField] UIPanel pnl;

   [SerializeField] UISprite[] sprs = new UISprite[(int)SPR.MAX];

   public enum SPR
   {
      BG = 0,
      MAX,
   }

   public enum WINDOW
   {
      IN = 0,
      OUT,
      MAX,
   }

   public void Init(UIControl uiControl_)
   {
      uiControl = uiControl_;

      // MAX is neither IN nor OUT, so the first SwitchWindow call of either kind passes its
      // inequality check.
      SetWindow(WINDOW.MAX);
      InitFrame();

      gameObject.SetActive(false);
   }

   void InitFrame()
   {
      pnl.alpha = 1.0f;

      for(int i=0; i<sprs.Length; i++)
      {
         SPR spr = (SPR)i;
         UISprite obj = sprs[i];

         switch (spr)
         {
            case SPR.BG:
               obj.color = Color.black;
               break;
            default:
               break;
         }
      }
   }

   public void SwitchWindow(WINDOW window_)
   {
      switch(window_)
      {
         case WINDOW.IN:
            if(window_ != GetWindow())
            {
               gameObject.SetActive(true);
               SetWindow(window_);
               cor = StartCoroutine(Window_In(window_));
            }
            break;
         case WINDOW.OUT:
            if (window_ != GetWindow())
            {
               SetWindow(window_);
               cor = StartCoroutine(Window_Out(window_));
            }
            break;
      }
   }

   IEnumerator Window_In(WINDOW window_)
   {
      float startTime_ = Time.realtimeSinceStartup;
      float limitTime_ = 0.2f;

      while(true)
      {
         // Leaves cor untouched, because the newer fade that changed the state has already been
         // assigned to it.
         if (window_ != GetWindow()) yield break;

         float nowTime_ = Time.realtimeSinceStartup - startTime_;
         float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_);
         // Max stops alpha from dropping when fading in over a half-finished fade-out; for
         // example, alpha 0.6 holds until the curve passes 0.6.
         pnl.alpha = Mathf.Max(rate_, pnl.alpha);

         sprs[(int)SPR.BG].color = Color.black;

         // The loop ends only when GetEasing returns at least 1, which it must do at or after
         // limitTime_.
         if (rate_ >= 1.0f) break;
         yield return null;
      }
      cor = null;
   }

   IEnumerator Window_Out(WINDOW window_)
   {
      float startTime_ = Time.realtimeSinceStartup;
      float limitTime_ = 0.5f;

      while(true)
      {
         if (window_ != GetWindow()) yield break;

         float nowTime_ = Time.realtimeSinceStartup - startTime_;
         float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_);
         float newRate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_IN, 0.0f, 1.0f, nowTime_, limitTime_);
         // Alpha follows the inverse of an ease-in curve, so it falls slowly at first, and Min
         // keeps it from rising above its current value.
         pnl.alpha = Mathf.Min(1.0f - newRate_, pnl.alpha);

         sprs[(int)SPR.BG].color = Color.Lerp(Color.black, Color.black, rate_);

         if (rate_ >= 1.0f) break;
         yield return null;
      }
      // Only a fade-out that runs to completion hides the object. An aborted one leaves it active
      // for the fade-in that replaced it.
      gameObject.SetActive(false);

      cor = null;
   }

   void SetWindow(WINDOW window_)
   {
      window = window_;
   }

   WINDOW GetWindow()
   {
      return window;
   }

   /// <summary>
   /// True once the most recently started fade has finished.
   /// </summary>
   public bool GetCorEnd()
   {
      return cor == null;
   }
}
