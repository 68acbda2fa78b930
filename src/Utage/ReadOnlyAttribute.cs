/*
 * Two property attributes, one for non-editable fields and one for hidden fields, each optionally
 * holding another property's path and a bool flag.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// Inspectorで編集不可にする属性
	/// </summary>
	public class NotEditableAttribute : PropertyAttribute
	{
		/// <summary>
		/// With this constructor, EnablePropertyPath stays null and IsEnableProperty stays false.
		/// </summary>
		public NotEditableAttribute():base()
		{}

		public NotEditableAttribute(string enablePropertyPath, bool isEnableProperty = true)
		{
			EnablePropertyPath = enablePropertyPath;
			IsEnableProperty = isEnableProperty;
		}
		public string EnablePropertyPath { get; private set; }
		public bool IsEnableProperty { get; private set; }
	}

	/// <summary>
	/// Inspectorで非表示にする属性
	/// </summary>
	public class HideAttribute : PropertyAttribute
	{
		/// <summary>
		/// As in NotEditableAttribute, the path stays null and the flag stays false with this
		/// constructor.
		/// </summary>
		public HideAttribute():base()
		{}

		public HideAttribute(string enablePropertyPath, bool isEnableProperty = true)
		{
			EnablePropertyPath = enablePropertyPath;
			IsEnableProperty = isEnableProperty;
		}
		public string EnablePropertyPath { get; private set; }
		public bool IsEnableProperty { get; private set; }
	}
}
