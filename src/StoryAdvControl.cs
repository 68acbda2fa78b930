/*
 * Runs the stage of the story adventure scene: a list of anchor transforms for standing pictures,
 * the prefabs placed under them and a background image. Awake registers the instance in the static
 * self field and OnDestroy clears it, which is how the message receiver reaches it. Start loads
 * the story info and starts the engine with the selected section's part A or B rows, turned into
 * send-message commands. The public anchor methods fade, move, reset, clear or fill an anchor.
 * Each fill method builds a character object, parents it to the anchor and activates the anchor's
 * children one frame later.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Utage;
using System.Linq;

using static TCGCommon;

/// <summary>
/// ストーリーのアドベンチャーに関するコントローラー
/// </summary>
public class StoryAdvControl : MonoBehaviour
{
    /// <summary>
    /// 立ち絵のアンカー
    /// </summary>
    public enum Anchor
    {
        /// <summary>
        /// Enum values are used directly as indices into anchorTransformList, so the list order
        /// must be Left, Right, Center.
        /// </summary>
        Left,
        Right,
        Center,
        All,
        Max
    }

    /// <summary>
    /// 立ち絵のアンカートランスフォーム
    /// </summary>
    [SerializeField]
    private List<Transform> anchorTransformList = new List<Transform>();
    /// <summary>
    /// NPCのプレハブ
    /// </summary>
    [SerializeField]
    private GameObject npcPrefab = null;
    /// <summary>
    /// カードキャラのプレハブ
    /// </summary>
    [SerializeField]
    private GameObject cardCharaPrefab = null;
    /// <summary>
    /// ナビキャラのプレハブ
    /// </summary>
    [SerializeField]
    private List<GameObject> naviCharaPrefabList = new List<GameObject>();
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; most handlers in the message receiver check it for
    /// null before using it.
    /// </summary>
    public static StoryAdvControl self = null;


    /// <summary>
    /// 背景画像
    /// </summary>
    [SerializeField]
    private Image bgImage;

    /// <summary>
    /// 背景スプライト一覧
    /// </summary>
    [SerializeField]
    private List<Sprite> bgSpriteList = new List<Sprite>();

    /// <summary>
    /// awake
    /// </summary>
    private void Awake()
    {
        StoryAdvControl.self = this;
    }

    /// <summary>
    /// start: the chosen section's part, its scenario's commands handed to the story engine
    /// </summary>
    void Start()
    {
        MainStoryControl.LoadStoryInfo(pack =>
        {
            // The selected chapter and section ids index the loaded lists directly, so both must
            // be in range.
            var section = pack.data.story.chapters[StoryGlobal.selectedChapterId].sections[StoryGlobal.selectedSectionId];
            // Any part other than A takes scenarioB.
            var rows = StoryGlobal.selectedStoryPart == StoryEnum.StoryPart.A ? section.scenarioA : section.scenarioB;
            // Cells 0 and 1 of each row become the first two constructor arguments and cells from
            // index 2 on become the array, so a four-cell row gives a two-element array and every
            // row needs at least two cells.
            FindObjectOfType<AdvEngine>().StartScenario(rows.ConvertAll(r => new AdvCommandSendMessage(r[0], r[1], r.Skip(2).ToArray())).ToArray());
        });
    }

    /// <summary>
    /// on destroy
    /// </summary>
    void OnDestroy()
    {
        StoryAdvControl.self = null;
    }

    /// <summary>
    /// 毎フレーム更新処理
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// アンカーからトランスフォームを取得する
    /// </summary>
    private Transform GetAnchorTransform(Anchor anchor)
    {
        // The enum's numeric value is the list index: Left 0, Right 1, Center 2.
        return this.anchorTransformList[(int)anchor];
    }

    /// <summary>
    /// NPCプレハブを取得する
    /// </summary>
    private GameObject GetNpcPrefab()
    {
        return this.npcPrefab;
    }

    /// <summary>
    /// カードキャラプレハブを取得する
    /// </summary>
    private GameObject GetCardCharaPrefab()
    {
        return this.cardCharaPrefab;
    }

    /// <summary>
    /// ナビキャラプレハブを取得する
    /// </summary>
    private GameObject GetNaviCharaPrefab(COUNTRY country)
    {
        // The country value minus 2 is the index, so the country with value 2 maps to the first
        // prefab and values below 2 give a negative index.
        return this.naviCharaPrefabList[(int)country - 2];
    }

    /// <summary>
    /// ターゲットのアンカーの子供を取り除く
    /// </summary>
    public void RemoveAllChildrenByAnchor(Anchor anchor)
    {
        // Children are collected first and destroyed afterwards, and each anchor is detached at
        // once so it is empty straight away even though Destroy only completes at the end of the
        // frame.
        var destroyObjList = new List<Transform>();
        if (anchor == Anchor.All)
        {
            // All walks Left through Center, the three anchors that have transforms.
            for (var a = Anchor.Left; a <= Anchor.Center; ++a)
            {
                var tr = this.GetAnchorTransform(a);
                for (int i = 0; i < tr.childCount; ++i)
                {
                    destroyObjList.Add(tr.GetChild(i));
                }
                tr.DetachChildren();
            }
        }
        else
        {
            var tr = this.GetAnchorTransform(anchor);
            for (int i = 0; i < tr.childCount; ++i)
            {
                destroyObjList.Add(tr.GetChild(i));
            }
            tr.DetachChildren();
        }

        //--- オブジェクトの削除
        foreach (var obj in destroyObjList)
        {
            // Unity defers the actual destruction to the end of the frame, but the objects are
            // already off the anchors.
            Destroy(obj.gameObject);
        }
    }

    /// <summary>
    /// アンカーをフェードアウトさせる
    /// </summary>
    public void FadeOutAnchor(Anchor anchor, float fadeTime)
    {
        // Fade gets 1f then 0f as its last two arguments, the reverse of FadeInAnchor; the anchor
        // needs a UIFade component.
        var uiFade = this.GetAnchorTransform(anchor).GetComponent<UIFade>();
        uiFade.Fade(fadeTime, 1f, 0f);
    }

    /// <summary>
    /// アンカーをフェードインさせる
    /// </summary>
    public void FadeInAnchor(Anchor anchor, float fadeTime)
    {
        var uiFade = this.GetAnchorTransform(anchor).GetComponent<UIFade>();
        uiFade.Fade(fadeTime, 0f, 1f);
    }

    /// <summary>
    /// アンカーのアルファを戻す
    /// </summary>
    public void ResetAnchorAlpha(Anchor anchor)
    {
        // Puts the CanvasGroup alpha straight back to 1 with no animation, undoing an earlier
        // fade.
        var canvasGroup = this.GetAnchorTransform(anchor).GetComponent<CanvasGroup>();
        canvasGroup.alpha = 1f;
    }

    /// <summary>
    /// アンカーを移動させる
    /// </summary>
    public void MoveAnchor(Anchor anchor, float moveTime, float x, float y, float rotZ)
    {
        // Script coordinates are scaled by 0.01, so x = 300 moves to 3; rotZ is passed unscaled.
        var magnification = 0.01f;
        var uiMove = this.GetAnchorTransform(anchor).GetComponent<UIMove>();
        uiMove.MoveTo(moveTime, x * magnification, y * magnification, 0f);
        uiMove.RotateTo(moveTime, 0f, 0f, rotZ);
    }

    /// <summary>
    /// アンカーの位置をリセットする
    /// </summary>
    public void ResetAnchorPos(Anchor anchor)
    {
        this.GetAnchorTransform(anchor).Reset();
    }

    /// <summary>
    /// アンカーの下のオブジェクトをアクティブにする
    /// </summary>
    public void SetAnchorActive(Anchor anchor, bool isActive)
    {
        var tr = this.GetAnchorTransform(anchor);
        for (int i = 0; i < tr.childCount; ++i)
        {
            tr.GetChild(i).gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// アンカーの下のオブジェクトをアクティブにする
    /// </summary>
    public void SetAnchorActiveDelay(Anchor anchor, bool isActive, int delayFrameCount)
    {
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed first.
        this.StartCoroutine(this.SetAnchorActiveDelayCoroutine(anchor, isActive, delayFrameCount));
    }

    /// <summary>
    /// アンカーの下のオブジェクトをアクティブにするコルーチン
    /// </summary>
    private IEnumerator SetAnchorActiveDelayCoroutine(Anchor anchor, bool isActive, int delayFrameCount)
    {
        // Each yield waits one frame; with a count of 0 or less the activation happens inside the
        // StartCoroutine call itself.
        for (int i = 0; i < delayFrameCount; ++i)
        {
            yield return null;
        }
        // Applies to every child present at that frame, not only the object just added.
        this.SetAnchorActive(anchor, isActive);
    }

    /// <summary>
    /// アンカーにNPCを追加する
    /// </summary>
    public void AddNpcToAnchor(Anchor anchor, long npcId)
    {
        var prefab = this.GetNpcPrefab();
        // The instance stays inactive and unparented until the NPC load callback runs.
        var go = GameObject.Instantiate(prefab);
        go.SetActive(false);
        var npcControl = go.GetComponent<NpcControl>();
        npcControl.LoadNpc(
            npcId,
            () =>
            {
                var tr = this.GetAnchorTransform(anchor);
                // Size comes from the loaded sprite's texture, so the callback needs image.sprite
                // set by then.
                var width = (float)npcControl.image.sprite.texture.width;
                var height = (float)npcControl.image.sprite.texture.height;
                go.transform.SetParent(tr);
                go.transform.Reset();
                // Images taller than 800 move down by half the excess: height 1000 gives y = -150
                // - 100 = -250, and height 800 gives -150.
                go.transform.localPosition = new Vector3(0f, -150f - ((height - 800f) / 2), 0);
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                var rectTransform = go.GetComponent<RectTransform>();
                rectTransform.sizeDelta = new Vector2(width, height);
                // The object is parented first, so it is switched on with the other children one
                // frame after it joins the anchor.
                this.SetAnchorActiveDelay(anchor, true, 1);
            });
    }

    /// <summary>
    /// アンカーにカードキャラを追加する
    /// </summary>
    public void AddCardCharaToAnchor(Anchor anchor, long cardId)
    {
        var prefab = this.GetCardCharaPrefab();
        var go = GameObject.Instantiate(prefab);
        go.SetActive(false);
        var cardCharaControl = go.GetComponent<CardCharaControl>();
        // Placement follows the load call directly, with no completion callback as in the NPC
        // path.
        cardCharaControl.LoadCardChara(cardId);
        var tr = this.GetAnchorTransform(anchor);
        go.transform.SetParent(tr);
        go.transform.Reset();
        go.transform.localPosition = new Vector3(0f, -50f, 0);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        this.SetAnchorActiveDelay(anchor, true, 1);
    }

    /// <summary>
    /// アンカーにナビキャラを追加する
    /// </summary>
    public void AddNaviCharaToAnchor(Anchor anchor, COUNTRY country, AppConfig.NAVI_POSE_TYPE poseId, AppConfig.NAVI_FACE_TYPE faceId, bool isOpenEye = true)
    {
        // The face argument is true for odd face values (value 1 gives 0 % 2 == 0, value 2 gives
        // 1); the COUNTRY cast keeps the numeric value, so both enums must line up by number.
        var obj = NaviCharacterController.LoadNaviObject((AppConfig.COUNTRY_TYPE)country, poseId, faceId, false, isOpenEye, ((int)faceId - 1) % 2 == 0, "Prefabs/Menu/UtageNavi/");
        var tr = this.GetAnchorTransform(anchor);
        obj.transform.SetParent(tr);
        obj.transform.Reset();
        // Navi characters sit at -250, below card characters at -50.
        obj.transform.localPosition = new Vector3(0f, -250f, 0f);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        this.SetAnchorActiveDelay(anchor, true, 1);
    }

    /// <summary>
    /// 背景のスプライトを取得する
    /// </summary>
    /// <param name="no">No.</param>
    private Sprite GetBgSpite(int no){
        // Numbers below 0 or at least the list count give null, which ChangeBG treats as hiding
        // the background.
        if (no < 0){
            return null;
        }

        if (no >= this.bgSpriteList.Count){
            return null;
        }

        return this.bgSpriteList[no];
    }

    /// <summary>
    /// 背景を変更する
    /// </summary>
    /// <param name="no">No.</param>
    public void ChangeBG(int no){
        var sprite = this.GetBgSpite(no);

        if (sprite == null){
            // A missing sprite hides the image rather than keeping the previous background, for
            // example with -1.
            this.bgImage.enabled = false;
        }else{
            this.bgImage.enabled = true;
            this.bgImage.sprite = sprite;
        }
    }
}
