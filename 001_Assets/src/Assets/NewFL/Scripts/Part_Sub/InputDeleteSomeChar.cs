/*
 * Blocks the listed characters from being typed into an InputField and raises
 * EventClass.OnInputChange(1) on every value change.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class InputDeleteSomeChar : MonoBehaviour
{
	public InputField m_InputField;
	public List<char> m_DeleteChars;

	UnityAction<string> m_ValueChangeAction;

	void Awake()
	{
		//輸入字母驗證
		m_InputField.onValidateInput += OnValidateInput;

		// Kept in a field so that OnDestroy removes the same delegate instance that was added.
		m_ValueChangeAction = (string a) =>
		{
			ValueChangeCheck();
		};
		m_InputField.onValueChange.AddListener(m_ValueChangeAction);
	}

	//每次添加字符的驗證
	char OnValidateInput(string text, int charIndex, char addedChar)
	{
		// Returning '\0' makes the InputField drop the typed character.
		if(m_DeleteChars.Exists(t => t == addedChar))
			return '\0';
		else
			return addedChar;
	}

	void ValueChangeCheck()
	{
		EventClass.OnInputChange(1);
	}

	void OnDestroy()
	{
		m_InputField.onValidateInput -= OnValidateInput;

		m_InputField.onValueChange.RemoveListener(m_ValueChangeAction);
	}
}
