using System.IO;
using UnityEngine;

/// <summary>
/// The story screen's controller. Its pages; StoryGlobal.NextPage names the one to open.
/// </summary>
public class MainStoryControl : MonoBehaviour
{
	public enum Page
	{
		SelectChapter
	}

	[SerializeField]
	private StoryBtnCreator storyBtnCreator = null;

	// Chapter select: the story's sections (STORY_GET_INFO) become the section buttons.
	private void Start()
	{
		LoadStoryInfo(pack =>
		{
			StoryGlobal.selectedCountryId = pack.data.story.countryId;
			storyBtnCreator.CreateStoryButtons(pack);
		});
	}

	/// <summary>The story's country, chapters and sections; a failed request goes to the error scene.</summary>
	public static void LoadStoryInfo(System.Action<StoryInfoItemDataPack> callBack)
	{
		HttpClient.Get(UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.STORY_GET_INFO] + "?msgpack=1",
			www => callBack((StoryInfoItemDataPack)GameDevWare.Serialization.MsgPack.Deserialize(typeof(StoryInfoItemDataPack), new MemoryStream(www.bytes))),
			www => ErrorSceneManager.GotoErrorScene());
	}

	/// <summary>The start button: the chosen section's story, from its first part, once the deck for its battle
	/// is picked (DeckSelect).</summary>
	public void OnClickStart()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		StoryGlobal.selectedStoryPart = StoryEnum.StoryPart.A;
		StoryGlobal.isExistBPart = false;
		PageManager.LoadPage(PageManager.Pages.DeckSelect);
	}
}
