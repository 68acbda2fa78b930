/// <summary>The story's enums.</summary>
public class StoryEnum
{
	/// <summary>A section's halves: B follows A when the story has one.</summary>
	public enum StoryPart
	{
		A,
		B
	}
}
