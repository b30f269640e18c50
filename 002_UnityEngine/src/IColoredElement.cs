using UnityEngine;

/// <summary>Something whose colour can be read and changed, such as an enemy's sprite.</summary>
public interface IColoredElement
{
	void SetColor(Color p_color);
	Color GetColor();
}
