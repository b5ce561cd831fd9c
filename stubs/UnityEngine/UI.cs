// Stand-in for Unity's uGUI text (UnityEngine.UI.Text: the text is kept, nothing is drawn) and for the
// UnityEngine.SocialPlatforms namespace that a script imports.
using System;

namespace UnityEngine.UI
{
	public partial class Text : MonoBehaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SocialPlatforms
{
	public partial interface ISocialPlatform
	{
	}
}
