/*
 * Holds one story section given by SetSectionInfo; a click passes that section's id and enemy info
 * to the StoryBtnCreator above it.
 */
using UnityEngine;

/// <summary>
/// ストーリー選択のセクションボタン: 受け取ったセクションの題を出し、押されるとそのセクションを選ぶ。
/// </summary>
public class SectionBtnControl : MonoBehaviour
{
	[SerializeField]
	private UILabel lblTitle = null;

	StoryInfoItemDataPack.Section sectionInfo;

	public void SetSectionInfo(StoryInfoItemDataPack.Section sectionInfo_)
	{
		sectionInfo = sectionInfo_;
		lblTitle.text = sectionInfo.title;
	}

	// NGUI のクリック
	public void OnClick()
	{
		GetComponentInParent<StoryBtnCreator>().SelctStory(sectionInfo.sectionId, sectionInfo.enemyInfo);
	}
}
