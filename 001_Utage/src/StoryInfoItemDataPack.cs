using System.Collections.Generic;

/// <summary>
/// ストーリー情報: 章ごとのセクション一覧。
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
		public List<Chapter> chapters;
	}

	public class Chapter
	{
		public List<Section> sections;
	}

	public class Section
	{
	}
}
