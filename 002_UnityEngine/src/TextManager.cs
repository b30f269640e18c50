/*
 * Reads the key=value strings resource once, when the class is first used, into translate.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The translation table, read from the shipped strings file (key=value lines).</summary>
public static class TextManager
{
	public static Dictionary<string, string> translate = load("Texts/strings");

	private static Dictionary<string, string> load(string path)
	{
		Dictionary<string, string> table = new Dictionary<string, string>();
		foreach (string line in Resources.Load<TextAsset>(path).text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
			{
				// Trimming also drops the \r at the end of CRLF lines; a repeated key keeps its
				// last value, and a value keeps any later '='.
				table[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
			}
		}
		return table;
	}
}
