/*
 * Builds one section button for each section of the selected chapter and keeps their sprites so
 * the chosen one can be highlighted. CreateStoryButtons fills the section control already in the
 * scene with the first section and clones the btnStory prefab for the rest. Each sprite is
 * appended to buttonSpriteList in section order. SelctStory then stores the section id, recolours
 * the buttons, shows enemy info and reveals the start button. It relies on list index matching
 * section number.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ストーリーボタン生成
/// </summary>
public class StoryBtnCreator : MonoBehaviour
{
    /// <summary>
    /// ボタンプレハブ
    /// </summary>
    [SerializeField]
    private GameObject btnStory = null;

    /// <summary>
    /// セクションボタンコントロール
    /// </summary>
    [SerializeField]
    private SectionBtnControl sectionBtnControl = null;

    /// <summary>
    /// ボタンのスプライト
    /// </summary>
    [SerializeField]
    private List<UISprite> buttonSpriteList = new List<UISprite>();

    /// <summary>
    /// エネミー情報
    /// </summary>
    [SerializeField]
    private UILabel enemyName = null;
    [SerializeField]
    private UILabel countryName = null;
    [SerializeField]
    private List<UILabel> enemyCardBreakdownLabelList = new List<UILabel>();
    [SerializeField]
    private List<TweenScale> enemyDeckGraphBar = new List<TweenScale>();
    [SerializeField]
    private List<UILabel> enemyCostBreakdown = new List<UILabel>();


    /// <summary>
    /// 報酬テキスト
    /// </summary>
    [SerializeField]
    private GameObject Reward = null;

    /// <summary>
    /// 報酬プレハブ
    /// </summary>
    [SerializeField]
    private GameObject RewardItem = null;

    /// <summary>
    /// エネミー情報コントロール
    /// </summary>
    [SerializeField]
    private EnemyInfoControl enemyInfoControl = null;

    /// <summary>
    /// スタートボタン
    /// </summary>
    [SerializeField]
    private UIButton startButton = null;

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// Update
    /// </summary>
    private void Update()
    {
    }

    /// <summary>
    /// ストーリーボタン生成
    /// </summary>
    /// <param name="storyInfoItemDataPack"></param>
    public void CreateStoryButtons(StoryInfoItemDataPack storyInfoItemDataPack)
    {
        // セクション数
        var sectionCount = storyInfoItemDataPack.data.story.chapters[StoryGlobal.selectedChapterId].sections.Count;
        // The first section reuses the button already in the scene instead of a clone.
        var isFirst = true;

        // ボタンの数だけ生成
        for (int i = 0; i < sectionCount; ++i)
        {
            // 初回はボタン生成をスキップして情報だけ代入
            if (isFirst)
            {
                this.sectionBtnControl.SetSectionInfo(storyInfoItemDataPack.data.story.chapters[StoryGlobal.selectedChapterId].sections[i]);
                // Sprites are added in section order, so index i is section i; running this again
                // appends a second set after the first.
                this.buttonSpriteList.Add(this.sectionBtnControl.GetComponent<UISprite>());
                isFirst = false;
            }
            else
            {
                // 複製
                var duplication = GameObject.Instantiate(this.btnStory);
                // Clones copy the template's parent, local position and scale, and nothing here
                // offsets them, so they start on the template's spot.
                duplication.transform.parent = this.btnStory.transform.parent;
                duplication.transform.localPosition = this.btnStory.transform.localPosition;
                duplication.transform.localScale = this.btnStory.transform.localScale;

                // セクション情報代入
                duplication.GetComponent<SectionBtnControl>().SetSectionInfo(storyInfoItemDataPack.data.story.chapters[StoryGlobal.selectedChapterId].sections[i]);
                this.buttonSpriteList.Add(duplication.GetComponent<UISprite>());
            }
        }
    }

    /// <summary>
    /// ストーリー選択
    /// </summary>
    /// <param name="storyNo"></param>
    /// <param name="enemyInfo"></param>
    public void SelctStory(int storyNo, EnemyInfo enemyInfo)
    {
        // 選択ストーリー保存
        StoryGlobal.selectedSectionId = storyNo;

        // ボタンの色の初期化
        foreach (var item in this.buttonSpriteList)
        {
            // Every button goes back to white before the chosen one turns red, leaving one
            // highlighted.
            item.color = Color.white;
        }

        // 選択されたボタンの色を変更
        this.buttonSpriteList[storyNo].color = Color.red;

        // エネミー情報描画
        this.enemyInfoControl.SetEnemyInfo(enemyInfo);
        // A null enemyInfo is still passed to the info control, but the name label then keeps its
        // previous text.
        if (enemyInfo != null) this.enemyName.text = enemyInfo.name;

        // ボタンを表示
        this.startButton.gameObject.SetActive(true);
    }
}
