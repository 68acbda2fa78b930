/*
 * Shows the network-disconnect indicator. While enabled it changes the wave texture through
 * textures once per second. On enable and on each active-scene change it moves the object to a
 * layer chosen by scene name and scales the texture. Disabling unsubscribes from the event and
 * stops the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ネットワーク切断時の表示。
/// </summary>
public class PnlNetworkDisConnectOff : MonoBehaviour
{
    [SerializeField]
    private UITexture waveTexture;

    [SerializeField]
    private Texture[] textures;

    #region Mono

    private void OnEnable()
    {
        // Applied once immediately for the current scene, because the event fires only on later
        // scene changes.
        ChangeLayerAndScale(default(Scene), SceneManager.GetActiveScene());
        SceneManager.activeSceneChanged += ChangeLayerAndScale;
        gameObject.SetActive(true);
        StartCoroutine(OnUpdateTask());
    }

    private void OnDisable()
    {
        SceneManager.activeSceneChanged -= ChangeLayerAndScale;
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    #endregion



    /// <summary>
    /// 独自の秒数カウント
    /// </summary>
    private IEnumerator OnUpdateTask()
    {
        var seconds = 0;
        var wait = new WaitForSeconds(1.0f);

        while (true)
        {
            // The modulo cycles the frames; with three textures the order is 0, 1, 2, 0 and so on.
            waveTexture.mainTexture = textures[seconds % textures.Length];
            yield return wait;
            seconds += 1;
        }
    }

    /// <summary>
    /// レイヤーと横幅を通信中アイコンの表示しているオブジェクトのレイヤーと横幅に合させる。
    /// </summary>
    private void ChangeLayerAndScale(Scene previousScene, Scene scene)
    { 
        // レイヤーの名前から、レイヤー番号を取得する
        var layerNumber = LayerMask.NameToLayer("UI");
        var scale = Vector3.one;

        // Unlisted scenes use the UI layer at unit scale; both story scenes also triple the
        // texture's scale.
        switch (scene.name)
        {
            case "Menu":
                layerNumber = LayerMask.NameToLayer("MenuEffect");
                break;

            case "BattleMain_test":
                layerNumber = LayerMask.NameToLayer("2DUITop");
                break;

            case "StoryAdv":
            case "StoryToBeContinued":
                layerNumber = LayerMask.NameToLayer("UtageUI");
                scale = Vector3.one * 3.0f;
                break;
        }

        gameObject.layer = layerNumber;
        waveTexture.transform.localScale = scale;
    }
}
