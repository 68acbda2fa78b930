using Xunit;

public class SoundConfigTests
{
	// The sound manager finds each effect's and each track's asset by these tables; a key listed
	// twice would make SoundConfig fail to initialise and silence the whole game.
	[Fact]
	public void TablesNameTheAssetOfEachSound()
	{
		Assert.Equal("s001R2", SoundConfig.SE_Dic[SoundConfig.SE_Type.CURSOR_MOVE]);
		Assert.Equal("BGM01", SoundConfig.BGM_Dic[SoundConfig.BGM_Type.BGM_01_INTRO]);
		Assert.False(SoundConfig.BGM_Dic.ContainsKey(SoundConfig.BGM_Type.MAX));
	}
}
