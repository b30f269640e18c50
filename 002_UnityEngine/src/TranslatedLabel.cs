using UnityEngine;

/// <summary>A label whose text comes from the translation table.</summary>
public class TranslatedLabel : MonoBehaviour
{
	private static bool _dirty;

	public void setLabel(string text)
	{
		GetComponent<UILabel>().text = text;
	}

	public void setLabelRes(string key)
	{
		setLabel(TextManager.translate[key]);
		_dirty = true;
	}

	/// <summary>Whether labels were translated again since the last call.</summary>
	public static bool isDirtyLang()
	{
		bool dirty = _dirty;
		_dirty = false;
		return dirty;
	}
}
