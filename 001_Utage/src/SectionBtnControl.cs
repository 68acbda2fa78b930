using UnityEngine;

/// <summary>
/// ストーリー選択のセクションボタン: 受け取ったセクション情報を持つ。
/// </summary>
public class SectionBtnControl : MonoBehaviour
{
	StoryInfoItemDataPack.Section sectionInfo;

	public void SetSectionInfo(StoryInfoItemDataPack.Section sectionInfo_)
	{
		sectionInfo = sectionInfo_;
	}
}
