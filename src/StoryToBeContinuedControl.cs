using UnityEngine;

/// <summary>
/// 続く用のコントローラー
/// </summary>
public class StoryToBeContinuedControl : MonoBehaviour
{
    /// <summary>
    /// 遅延秒
    /// </summary>
    private const float DelayTime = 0.5f;

    /// <summary>
    /// テキストがでる速さ
    /// </summary>
    private const float TextSpeed = 10f;

    /// <summary>
    /// テキストが表示されるラベル
    /// </summary>
    public UILabel labelToBeContinued;

    /// <summary>
    /// 元になるテキスト
    /// </summary>
    private string originText;

    /// <summary>
    /// 表示が開始されてからのタイマー
    /// </summary>
    private float timer;

    /// <summary>
    /// 次へいけるかどうかのフラグ
    /// </summary>
    private bool canGoNext;

    /// <summary>
    /// 次へ進行済みかどうかのフラグ
    /// </summary>
    private bool isDoneGoNext;

    /// <summary>
    /// 次へ進むページ
    /// </summary>
    /// <value>The next page.</value>
    public static PageManager.Pages NextPage = PageManager.Pages.StoryTop;

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
        // 最初に自身に設定されているテキストを保存して、非表示にしておく
        this.originText = this.labelToBeContinued.text;
        // The label's own text is the source for the typing effect. It is cleared here so nothing
        // shows before the delay runs out.
        this.labelToBeContinued.text = string.Empty;
    }

    /// <summary>
    /// 毎フレーム処理
    /// </summary>
    private void Update()
    {
        // タイマー更新
        this.timer += Time.deltaTime;

        // タイマーの値に応じて、テキスト表示
        if (2f < this.timer)
        {
            // Clicks are accepted only after 2 seconds, even if the text finishes typing sooner.
            this.canGoNext = true;
        }
        // Example: at timer 1.5 this gives (1.5 - 0.5) * 10 = 10 characters. The clamp keeps
        // Substring in range.
        var charCount = this.GetCharCountByTimer(this.timer);
        this.labelToBeContinued.text = this.originText.Substring(0, charCount);
    }

    /// <summary>
    /// タイマーによる表示可能な文字数
    /// </summary>
    /// <returns>The char count by timer.</returns>
    /// <param name="timer">Timer.</param>
    private int GetCharCountByTimer(float timer)
    {
        // DelayTime is 0.5 s and TextSpeed is 10 chars/s. A timer of 0.3 gives a negative value
        // and is clamped to 0. A timer of 1.2 gives 7. The value is capped at the text length.
        return Mathf.Clamp((int)((timer - DelayTime) * TextSpeed), 0, this.originText.Length);
    }

    /// <summary>
    /// 次に進むボタン
    /// </summary>
    public void OnClickGoNext()
    {
        // 次へ行っているなら処理しない
        if (this.isDoneGoNext)
        {
            // Once LoadPage has been called, later clicks do nothing, so the page is requested
            // only once.
            return;
        }

        // ボタン音再生
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);

        // 次に進むことを許可されていなければ何もしない
        if (this.canGoNext == false)
        {
            return;
        }

        // The OK sound above plays even when the 2-second lock rejects the click.
        var charCount = this.GetCharCountByTimer(this.timer);
        if (charCount < this.originText.Length)
        {
            // 表示しきることができるならすぐに表示しきるようにする
            var targetTimer = DelayTime + (TextSpeed * this.originText.Length);
            // Any timer at or above 0.5 + Length / 10 shows the full text, and this value is
            // larger than that (20 chars gives 200.5). So the first accepted click completes the
            // text and the next click moves on.
            this.timer = targetTimer;
        }
        else
        {
            // 次へ進行済みにする
            this.isDoneGoNext = true;

            // すでに表示しきっていたなら、次のページへ進む
            PageManager.LoadPage(NextPage);
        }
    }
}
