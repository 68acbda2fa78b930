using UnityEngine;

/// <summary>
/// ストーリー選択のセクションボタン。
/// </summary>
public class SectionBtnControl : MonoBehaviour
{
	public void SetSectionInfo(StoryInfoItemDataPack.Section sectionInfo_)
	{
	}
}
