using System.Collections.Generic;

/// <summary>
/// ストーリー情報: 国と、章ごとのセクション一覧 (STORY_GET_INFO)。
/// </summary>
public class StoryInfoItemDataPack
{
	public Data data;

	public class Data
	{
		public Story story;
	}

	public class Story
	{
		public int countryId;
		public List<Chapter> chapters;
	}

	public class Chapter
	{
		public List<Section> sections;
	}

	public class Section
	{
		public int sectionId;
		public string title;
		public EnemyInfo enemyInfo;
		// The scenario's parts: each row a SendMessage command's receiver, name and arguments.
		public List<string[]> scenarioA;
		public List<string[]> scenarioB;
	}
}
