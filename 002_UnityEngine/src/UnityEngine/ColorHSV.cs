/*
 * Converts HSV to Color. FromHsvInt wraps the hue into 0–359, clamps saturation and value, scales
 * them to 0–1 and passes them to FromHsv. FromHsv builds RGB from the 60-degree hue sector.
 */
using UnityEngine;

namespace UnityEngine
{
	public static class ColorHSV
	{
		/// <summary>
		/// Returns a color from the given HSV representation.
		/// 
		/// Uses Int [0-360] and [0-255]
		/// </summary>
		public static Color FromHsvInt(int p_hue, int p_saturation, int p_value)
		{
			// Wraps any out-of-range hue: -30 becomes 330 and 725 becomes 5.
			while (p_hue >= 360)
				p_hue -= 360;
			
			while (p_hue < 0)
				p_hue += 360;
			
			if (p_saturation > 255)
				p_saturation = 255;
			
			if (p_saturation < 0)
				p_saturation = 0;
			
			if (p_value > 360)
				p_value = 255;
			
			if (p_value < 0)
				p_value = 0;
			
			return FromHsv ((p_hue / 360f), (p_saturation / 255f), (p_value / 255f));
		}
		
		
		
		/// <summary>
		/// Returns a color from the given HSV representation.
		/// 
		/// Uses Float [0f-1f]
		/// </summary>
		public static Color FromHsv(float p_hue, float p_saturation, float p_value, float p_alpha=1)
		{
			p_hue = Mathf.Clamp01 (p_hue);
			p_saturation = Mathf.Clamp01 (p_saturation);
			p_value = Mathf.Clamp01 (p_value);
			
			// Because of Clamp01 then %360, a hue of 1 maps to 0, the same as hue 0.
			p_hue *= 360;
			p_hue %= 360;
			
			Color color = Color.clear;
			
			// Zero saturation gives a grey at the value's brightness whatever the hue.
			if (p_saturation == 0)
				color = new Color (p_value, p_value, p_value, p_alpha);
			
			else 
			{
				
				// Hue 330 gives sector 5 and fraction 0.5, so with s and v at 1 the result is r=1,
				// g=0, b=0.5.
				int hsv_index = (int)(Mathf.Floor (p_hue / 60f) % 6);
				float hue_fraction = (p_hue / 60f) - hsv_index;
				
				float m = p_value * (1 - p_saturation);
				float n = p_value * (1 - hue_fraction * p_saturation);
				float k = p_value * (1 - (1 - hue_fraction) * p_saturation);
				
				float r = 0;
				float g = 0;
				float b = 0;
				
				switch (hsv_index) 
				{
				
				case 0:
					r = p_value;
					g = k;
					b = m;
					break;
				case 1:
					r = n;
					g = p_value;
					b = m;
					break;
				case 2:
					r = m;
					g = p_value;
					b = k;
					break;
				case 3:
					r = m;
					g = n;
					b = p_value;
					break;
				case 4:
					r = k;
					g = m;
					b = p_value;
					break;
				case 5:
					r = p_value;
					g = m;
					b = n;
					break;
				default:
					break;
				}
				
				color = new Color (r, g, b, p_alpha);
			}
			return color;
		}
	}
}
