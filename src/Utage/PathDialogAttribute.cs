/*
 * Property attribute recording whether a path dialog is for a directory or a file, plus an
 * optional extension string.
 */
using UnityEngine;

namespace Utage
{

    /// <summary>
    /// パスダイアログの属性
    /// </summary>
    public class PathDialogAttribute : PropertyAttribute
	{
		public enum DialogType
		{
			Directory,
			File,
		}
		public PathDialogAttribute(DialogType type)
		{
			Type = type;
			// Defaults to an empty string, not null, when no extension is given.
			Extention = string.Empty;
		}

		public PathDialogAttribute(DialogType type, string extention)
		{
			Type = type;
			Extention = extention;
		}

		public DialogType Type { get; private set; }
		public string Extention { get; private set; }
	}
}
