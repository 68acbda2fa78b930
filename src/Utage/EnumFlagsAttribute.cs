namespace Utage
{

    /// <summary>
    /// 列挙型のフラグの属性
    /// </summary>
	public class EnumFlagsAttribute : UnityEngine.PropertyAttribute
	{
	}

}
