// Title   : アリーナのデータ
// Date    : 2019/09/19


public class ArenaData
{
	// 勝利数
	public int win = 0;

	// 敗北数
	public int lose = 0;

	// パック開封可能数
	public int packNum = 0;

	// ノイロ開封可能数
	public int neuroNum = 0;

	// パウダー開封可能数
	public int powderNum = 0;

	// 対戦歴 0(勝) 1(負)
	public int[] history = new int[5];
}
