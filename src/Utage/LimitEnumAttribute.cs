/*
 * Property attribute that keeps the string arguments passed to its constructor in Args.
 */
namespace Utage
{

    /// <summary>
    /// 列挙型にリミットをつける属性
    /// </summary>
	public class LimitEnumAttribute : UnityEngine.PropertyAttribute
	{
		public LimitEnumAttribute(params string[] args)
		{
			Args = args;
		}
		public string[] Args { get; private set; }
	}
}
