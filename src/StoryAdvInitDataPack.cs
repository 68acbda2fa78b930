/*
 * Keeps a NaviDataPack in a public serialized field so the value is stored with the scene.
 */
using UnityEngine;

/// <summary>
/// ストーリーのナビキャラ情報と一緒にシーンに保存する
/// </summary>
public class StoryAdvInitDataPack : MonoBehaviour
{
    public NaviDataPack naviDataPack;
}
