/*
 * Handles the header buttons of the story adventure screen through the engine and UI manager
 * reached via the assigned UIManager field. The home button opens a confirm dialog, and only the
 * delegate given to it ends the scenario and loads the my-page. Backlog switches the UI status,
 * option opens a settings dialog holding a new sound-config object, and skip toggles the engine's
 * skip flag.
 */
using Utage;
using UnityEngine;

/// <summary>
/// ストーリーのアドベンチャー部分のヘッダーボタンのコントロール
/// </summary>
public class HeaderButtonControl : MonoBehaviour
{
    /// <summary>
    /// 対象のアドベンチャーUIマネージャ
    /// </summary>
    public AdvUiManager UIManager;

    /// <summary>
    /// ホームボタン
    /// </summary>
    public void OnClickHomeButton()
    {
        // ダイアログ出す
        var message = "マイページに戻りますか？";
        // The scenario is ended and the page changed inside the delegate passed to the dialog, not
        // at the click itself.
        UGUICommonDialogManager.OpenSelectDialog(this.UIManager.transform, "確認", message, delegate
        {
            AdvEngine engine = this.UIManager.Engine;
            engine.EndScenario();
            PageManager.LoadPage(PageManager.Pages.MyPage);
        });
    }

    /// <summary>
    /// バックログボタン
    /// </summary>
    public void OnClickBackLogButton()
    {
        this.UIManager.Status = AdvUiManager.UiStatus.Backlog;
    }

    /// <summary>
    /// オプションボタン
    /// </summary>
    public void OnClickOptionButton()
    {
        var prefab = SoundConfigController.CreateGameObject();

        UGUICommonDialogManager.OpenCommonDialog(this.UIManager.transform, "設定", null, prefab, null, null, false, true);
        // The transform is reset only after the dialog is opened with the object, and is then
        // moved 240 units down.
        prefab.transform.Reset();
        prefab.transform.localPosition = new Vector3(0f, -240f, 0f);
    }

    /// <summary>
    /// スキップボタン
    /// </summary>
    public void OnClickSkipButton()
    {
        // Unread skipping is forced on at every press, so pressing twice turns skip off but leaves
        // unread skipping on.
        AdvEngine engine = this.UIManager.Engine;

        // 未読の場合もスキップする
        engine.Config.IsSkipUnread = true;

        // フラグの切替
        engine.Config.IsSkip = !engine.Config.IsSkip;
    }
}
