/*
 * Plays a short selection animation: a marker makes two random hops and then lands on the position
 * for the given country ID, then flashes and reveals that country's effect. Init locks the shared
 * button manager and starts StartTargetMove, which sets up the positions and tweens and makes the
 * first move. OnFinishedTweenTargetMove either makes the next move or, once the final move has
 * been issued, runs DecisionCountry. DecisionCountry unlocks the buttons at its end, and only then
 * does OnClickScreen move on to the admission page.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PnlArenaCountrySelect : MonoBehaviour {
  /******************************
   * インスペクタ参照
   *****************************/
  [SerializeField]
  private GameObject targetObj;
  [SerializeField]
  private GameObject circleObj;
  [SerializeField]
  private GameObject tapScreenObj;
  [SerializeField]
  private UISprite sprScreenBg;
  [SerializeField]
  private GameObject sprCoverBg;

  /******************************
  * private定義
  *****************************/
  private PnlArenaControl control;
  private TweenPosition tweenPos;
  private TweenRotation tweenRot;
  private TweenScale tweenScl;
  /// <summary>
  /// Possible decoy stops. Each stop that is used is removed from the list, so the two random hops
  /// never land on the same point twice.
  /// </summary>
  private List<Vector3> randomPos;
  /// <summary>
  /// Counts the moves already finished. Values 0 and 1 choose a random stop, and any higher value
  /// moves to the country position.
  /// </summary>
  private int moveTargetCnt;
  private int countryID;
  /// <summary>
  /// Set by MoveTarget when it issues the move to the country, so that the next finished tween
  /// starts DecisionCountry instead of another move.
  /// </summary>
  private bool moveEnd;
  private Vector3[] countryPos = new Vector3[5];
  /// <summary>
  /// Effect prefab loaded by MoveTarget for the chosen country. It stays null until the final move,
  /// and DecisionCountry only creates the effect when it is set.
  /// </summary>
  private GameObject res;
  private GameObject countryEffectObj;
  private BtnManager btnManager;

  // Use this for initialization
  private void Start () {
  }

  /// <summary>
  /// デストラクタ.
  /// </summary>
  void OnDestroy() {
    btnManager = null;
  }

  /// <summary>
  /// アリーナルームのインスタンス化
  /// </summary>
  /// <param name="con"></param>
  public void Init(PnlArenaControl con, int country_id) {
    control = con;
    btnManager = control.GetBtnManager();
    countryID = country_id;
    // Buttons stay locked for the whole animation. The lock is released only at the end of
    // DecisionCountry, which keeps OnClickScreen inactive until then.
    btnManager.SetUsedBtn(true);

    StartCoroutine("StartTargetMove");
  }

  IEnumerator StartTargetMove() {
    // 変数のリセット
    res = null;
    moveTargetCnt = 0;

    //choice country position
    countryPos[0] = new Vector3(-275.0f, -153.0f, 0.0f);
    countryPos[1] = new Vector3(231.0f, 66.0f, 0.0f);
    countryPos[2] = new Vector3(20.0f, -95.0f, 0.0f);
    countryPos[3] = new Vector3(-216.0f, 63.0f, 0.0f);
    countryPos[4] = new Vector3(-346.0f, -34.0f, 0.0f);

    //random position making
    randomPos = new List<Vector3>();
    Vector3 vec = new Vector3(348.0f,86.0f,0.0f);
    randomPos.Add(vec);
    vec = new Vector3(490.0f, -190.0f, 0.0f);
    randomPos.Add(vec);
    vec = new Vector3(-160.0f,-60.0f,0.0f);
    randomPos.Add(vec);
    vec = new Vector3(-445.0f, 110.0f, 0.0f);
    randomPos.Add(vec);

    //init position
    tweenPos = targetObj.GetComponent<TweenPosition> ();
    tweenRot = targetObj.GetComponent<TweenRotation> ();
    tweenScl = targetObj.GetComponent<TweenScale> ();

    //move start
    moveEnd = false;
    //ロード中処理終了
    if (PnlLoading.self){
      PnlLoading.self.LoadEnd();
    }
    // Gives the loading screen half a second to close before the first hop starts.
    yield return new WaitForSeconds(0.5f);
    MoveTarget();
  }

  /// <summary>
  /// Each call advances the sequence by one step. The first two calls move to further points, and
  /// the call after the country move starts the decision.
  /// </summary>
  public void OnFinishedTweenTargetMove () {
    //move end
    if(moveEnd){
      StartCoroutine("DecisionCountry");
    }else{
      moveTargetCnt++;
      MoveTarget();
    }
  }

  IEnumerator DecisionCountry () {
    // Switching the looping rotation and scale tweens to Once lets them finish their current cycle
    // and stop. Waiting for one rotation duration lets the marker come to rest before it changes
    // colour.
    tweenRot.style = UITweener.Style.Once;
    tweenScl.style = UITweener.Style.Once;
    yield return new WaitForSeconds (tweenRot.duration);

    //change color
    string hexColor = "#ff252f";
    Color color = Color.white;
    ColorUtility.TryParseHtmlString(hexColor, out color);
    targetObj.GetComponent<UISprite> ().color = color;
    circleObj.GetComponent<UISprite> ().color = color;

    //flash it
    for (int i = 0; i < 5; i++) {
      targetObj.SetActive (false);
      yield return new WaitForSeconds (0.1f);
      targetObj.SetActive (true);
      SoundManager.Instance.PlaySE (SoundConfig.SE_Type.TAB_CHANGE, false);
      yield return new WaitForSeconds (0.1f);
    }

    circleObj.SetActive (true);

    //instantiate country effect
    if(res){
      countryEffectObj = Instantiate(res) as GameObject;
      countryEffectObj.transform.parent = this.transform;
      countryEffectObj.transform.localPosition = Vector3.zero;
      countryEffectObj.transform.localScale = Vector3.one;
      ParticleSystem[] particles = (countryEffectObj.GetComponentsInChildren<ParticleSystem>() != null)? countryEffectObj.GetComponentsInChildren<ParticleSystem> (): null;
      //パーティクルのサイズの調整
      float sizeNum = (320.0f / sprScreenBg.root.GetPixelSizeAdjustment (1));
      for(int i = 0; i < particles.Length; i++){
        particles[i].startSize = particles[i].startSize * sizeNum;
      }
    }
    SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CREATE, false);

    //スクリーンにカバーをかける
    sprCoverBg.SetActive(true);

    yield return new WaitForSeconds(1.0f);

    //tap screen dispOn
    tapScreenObj.SetActive(true);
    // Unlocking here is the signal that allows OnClickScreen to act.
    btnManager.SetUsedBtn(false);
  }

  //move target
  void MoveTarget(){
    SoundManager.Instance.PlaySE (SoundConfig.SE_Type.SLIDE, false);
    // The hop starts from wherever the marker currently sits, so consecutive hops chain smoothly.
    tweenPos.delay = 0.1f;
    tweenPos.from = tweenPos.transform.localPosition;
    // With moveTargetCnt at 0 and then 1, two random hops are made before the country move.
    if (moveTargetCnt < 2)
    {//random
      int randomNum = 0;
      randomNum = UnityEngine.Random.Range(0,randomPos.Count);
      tweenPos.to = randomPos[randomNum];
      tweenPos.enabled = true;
      tweenPos.ResetToBeginning ();
      // Removing the used entry shrinks the list from four to three, so Random.Range on the next
      // hop cannot pick it again.
      randomPos.Remove(randomPos[randomNum]);
    } else {//target move
      // Country IDs 2 to 6 map in order onto countryPos indices 0 to 4. For example, ID 4 moves to
      // (20, -95) and loads that country's effect prefab.
      switch(countryID){
      case 2://country of lapis
        tweenPos.to = countryPos[0];
        res = Resources.Load("Prefabs/SceneMenu/Arena/CountryEffect/random_select_lapis") as GameObject;
        break;
      case 3://country of taosin
        tweenPos.to = countryPos[1];
        res = Resources.Load("Prefabs/SceneMenu/Arena/CountryEffect/random_select_taosin") as GameObject;
        break;
      case 4://country of shedo
        tweenPos.to = countryPos[2];
        res = Resources.Load("Prefabs/SceneMenu/Arena/CountryEffect/random_select_shedo") as GameObject;
        break;
      case 5://country of magna
        tweenPos.to = countryPos[3];
        res = Resources.Load("Prefabs/SceneMenu/Arena/CountryEffect/random_select_magna") as GameObject;
        break;
      case 6://country of egunion
        tweenPos.to = countryPos[4];
        res = Resources.Load("Prefabs/SceneMenu/Arena/CountryEffect/random_select_egunion") as GameObject;
        break;
      }
      tweenPos.enabled = true;
      tweenPos.ResetToBeginning ();
      moveEnd = true;
    }
  }

  //OnTap screen
  public void OnClickScreen (){
    // Acts only after DecisionCountry has unlocked the buttons. Before leaving, it destroys the
    // spawned effect and then hides this panel.
    if(btnManager && !btnManager.GetUsedBtn()){
      SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false);

      //go to admission page
      control.GotoAdmissionPage();

      if(countryEffectObj){
        countryEffectObj.SetActive(false);
        Destroy(countryEffectObj);
        countryEffectObj = null;
      }
      gameObject.SetActive(false);
    }
  }
  }
