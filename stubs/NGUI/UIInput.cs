// Stand-in of NGUI's UIInput: keeps the entered value (validated and cut to characterLimit), shows it on
// its label and calls onChange / onSubmit.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum Validation
	{
		None,
		Integer,
		Float,
	}

	public enum OnReturnKey
	{
		Default,
		Submit,
		NewLine,
	}

	public delegate char OnValidate (string text, int charIndex, char addedChar);

	/// <summary>The input whose onChange or onSubmit is being called.</summary>
	public static UIInput current;

	public UILabel label;

	public Validation validation = Validation.None;

	/// <summary>Maximum number of characters; 0 for no limit.</summary>
	public int characterLimit = 0;

	public OnReturnKey onReturnKey = OnReturnKey.Default;

	public bool selectAllTextOnFocus = true;

	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public OnValidate onValidate;

	/// <summary>Called when entered text had to be cut to characterLimit (the game's customisation).</summary>
	public System.Action EventTailorLabel;

	[SerializeField] protected string mValue = "";
	[SerializeField] protected string mDefaultText = "";

	bool mSelected = false;

	/// <summary>Shown on the label while the value is empty.</summary>
	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value ?? "";
			UpdateLabel();
		}
	}

	public string value
	{
		get { return mValue; }
		set
		{
			string v = Validate(value ?? "");
			if (characterLimit > 0 && v.Length > characterLimit)
			{
				v = v.Substring(0, characterLimit);
				if (EventTailorLabel != null) EventTailorLabel();
			}
			if (mValue == v) return;
			mValue = v;
			UpdateLabel();
			ExecuteOnChange();
		}
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}

	public bool isSelected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}

	public void RemoveFocus () { mSelected = false; }

	/// <summary>Runs onSubmit, as the return key does.</summary>
	public void Submit ()
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(onSubmit);
		current = null;
	}

	void Start () { UpdateLabel(); }

	void OnSelect (bool isSelected) { mSelected = isSelected; }

	void ExecuteOnChange ()
	{
		if (current != null || !EventDelegate.IsValid(onChange)) return;
		current = this;
		EventDelegate.Execute(onChange);
		current = null;
	}

	void UpdateLabel ()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	string Validate (string val)
	{
		if (validation == Validation.None && onValidate == null) return val;
		StringBuilder sb = new StringBuilder(val.Length);
		for (int i = 0; i < val.Length; ++i)
		{
			char c = val[i];
			if (onValidate != null) c = onValidate(sb.ToString(), sb.Length, c);
			else c = ValidateChar(sb.ToString(), sb.Length, c);
			if (c != 0) sb.Append(c);
		}
		return sb.ToString();
	}

	char ValidateChar (string text, int pos, char ch)
	{
		switch (validation)
		{
			case Validation.Integer:
				if (ch >= '0' && ch <= '9') return ch;
				if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
				return (char)0;
			case Validation.Float:
				if (ch >= '0' && ch <= '9') return ch;
				if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
				if (ch == '.' && !text.Contains(".")) return ch;
				return (char)0;
		}
		return ch;
	}
}
