// Stand-in for TMPro.TMP_Text and TextMeshProUGUI: text components that keep their text and font style; nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	[Flags]
	public enum FontStyles
	{
		Normal = 0,
		Bold = 1
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] string m_text = "";
		[SerializeField] FontStyles m_fontStyle = FontStyles.Normal;

		public string text { get { return m_text; } set { m_text = value; } }
		public FontStyles fontStyle { get { return m_fontStyle; } set { m_fontStyle = value; } }

		public void SetText(string sourceText) { SetText(sourceText, true); }
		public void SetText(string sourceText, bool syncTextInputBox) { text = sourceText; }
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
