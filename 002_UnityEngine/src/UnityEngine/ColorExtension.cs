using UnityEngine;

namespace UnityEngine
{
	public static class ColorExtension
	{
		#region Getters and Setters

		/// <summary>
		/// Gets the Hue component of a color.
		/// 
		/// Info: 0-359 
		/// </summary>
		public static int Hue (this Color p_color)
		{
			float min = Mathf.Min (p_color.r, p_color.g, p_color.b);
			float max = Mathf.Max (p_color.r, p_color.g, p_color.b);
			
			// Black and greys return 0 before any division.
			if (max == min)
				return 0;
			
			float hue = 0f;
			
			// When channels tie for the maximum, the first match in r, g, b order is used.
			if (max == p_color.r)
				hue = 60f * (p_color.g - p_color.b) / (max - min);
			
			else if (max == p_color.g)
				hue = 60f * (p_color.b - p_color.r) / (max - min) + 120f;
			
			else if (max == p_color.b)
				hue = 60f * (p_color.r - p_color.g) / (max - min) + 240f;
			
			// The red sector can give a negative hue. r=1, g=0, b=0.5 gives -30, which becomes
			// 330.
			if (hue < 0f)
				hue += 360f;

			// Rounding can return 360 for hues just below it.
			return (int)Mathf.Round(hue);
		}
		
		/// <summary>
		/// Gets the Saturation component of a color.
		/// 
		/// Info: 0-255
		/// </summary>
		public static int Saturation (this Color p_color)
		{
			float min = Mathf.Min (p_color.r, p_color.g, p_color.b);
			float max = Mathf.Max (p_color.r, p_color.g, p_color.b);
			
			if (max == 0f)
				return 0;
			
			// The result is truncated, not rounded.
			return (int)(255f * (max - min) / max);
		}
		
		/// <summary>
		/// Gets the Value component of a color.
		/// 
		/// Info: 0-255
		/// </summary>
		public static int Value (this Color p_color)
		{
			return (int)(255f * (Mathf.Max (p_color.r, p_color.g, p_color.b)));
		}

		/// <summary>
		/// Gets the offset of given color by HSV components.
		/// </summary>
		public static Color Offset(this Color p_color, float p_offset_h, float p_offset_s, float p_offset_v)
		{
			// Every offset is scaled by 255, hue included, even though hue spans 360. A hue offset
			// of 1 shifts the hue by 255 degrees. FromHsvInt wraps or clamps the sums.
			int color_h = (int)(p_color.Hue () + p_offset_h * 255);
			int color_s = (int)(p_color.Saturation () + p_offset_s* 255);
			int color_v = (int)(p_color.Value () + p_offset_v * 255);
			
			return ColorHSV.FromHsvInt (color_h, color_s, color_v);
		}
		#endregion
		
	}
}
