// Stand-in for the Unity engine's UI (UnityEngine.UI): state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Dropdown : MonoBehaviour
	{
		public class OptionData
		{
			public OptionData(string text)
			{
				this.text = text;
			}

			public string text;
		}

		int selected;

		public List<OptionData> options = new List<OptionData>();
		public Text captionText;

		/// <summary>Setting it shows that option's text in the caption.</summary>
		public int value
		{
			get { return selected; }
			set
			{
				selected = value;
				captionText.text = options[value].text;
			}
		}
	}
}
