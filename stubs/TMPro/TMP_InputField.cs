// Stand-in for TMPro.TMP_InputField: an input field that keeps its text, caret and focus, and fires onValueChanged when its text changes by code.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_InputField : Selectable
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[SerializeField] string m_Text = "";
		[SerializeField] int m_CharacterLimit;
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		[NonSerialized] bool m_AllowInput;
		/// <summary>
		/// This is never set to true here, as no keys are read; TextMeshPro sets it when Escape
		/// cancels an edit.
		/// </summary>
		[NonSerialized] bool m_WasCanceled;
		[NonSerialized] int m_CaretPosition;

		public string text { get { return m_Text; } set { SetText(value, true); } }
		public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public bool isFocused { get { return m_AllowInput; } }
		public bool wasCanceled { get { return m_WasCanceled; } }
		public int caretPosition
		{
			get { return m_CaretPosition; }
			set { m_CaretPosition = Mathf.Clamp(value, 0, m_Text.Length); }
		}

		public void SetTextWithoutNotify(string input) { SetText(input, false); }

		void SetText(string value, bool sendCallback)
		{
			if (value == null) value = "";
			if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
			if (value == m_Text) return;
			m_Text = value;
			if (m_CaretPosition > m_Text.Length) m_CaretPosition = m_Text.Length;
			if (sendCallback) m_OnValueChanged.Invoke(m_Text);
		}

		public void ActivateInputField()
		{
			// Focus comes at once here; TextMeshPro waits for the next update.
			m_AllowInput = true;
			m_WasCanceled = false;
		}

		public void DeactivateInputField()
		{
			m_AllowInput = false;
		}
	}
}
