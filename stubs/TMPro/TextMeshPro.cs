// Stand-in for the text library (TMPro): text components holding their text.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	/// <summary>Text shown by a text component; SetText fills "{i}" / "{i:N}" placeholders as the library does.</summary>
	public abstract class TMP_Text : MaskableGraphic
	{
		string m_Text = "";

		public virtual string text
		{
			get => m_Text;
			set => m_Text = value ?? "";
		}

		public void SetText(string text) => this.text = text;
		public void SetText(string text, float arg0) => this.text = Format(text, arg0, 0f);
		public void SetText(string text, float arg0, float arg1) => this.text = Format(text, arg0, arg1);

		/// <summary>
		/// "{0}" is arg0 with no decimals, "{1:2}" is arg1 with two decimal places (rounded half away
		/// from zero); argument indices 0-1; any other text is copied as it is.
		/// </summary>
		internal static string Format(string format, float arg0, float arg1)
		{
			if (format == null)
			{
				return "";
			}
			StringBuilder sb = new StringBuilder(format.Length + 8);
			for (int i = 0; i < format.Length; i++)
			{
				int close = format[i] == '{' ? format.IndexOf('}', i) : -1;
				int index = close > i + 1 ? format[i + 1] - '0' : -1;
				int places = 0;
				bool valid = index == 0 || index == 1;
				if (valid && close > i + 2)
				{
					valid = format[i + 2] == ':' && int.TryParse(format.AsSpan(i + 3, close - i - 3), NumberStyles.None, CultureInfo.InvariantCulture, out places);
				}
				if (!valid)
				{
					sb.Append(format[i]);
					continue;
				}
				double value = index == 0 ? arg0 : arg1;
				double rounded = Math.Round(value, places, MidpointRounding.AwayFromZero);
				sb.Append((rounded == 0d ? 0d : rounded).ToString("F" + places, CultureInfo.InvariantCulture));
				i = close;
			}
			return sb.ToString();
		}
	}

	/// <summary>Text inside a UI canvas.</summary>
	public class TextMeshProUGUI : TMP_Text
	{
	}

	/// <summary>Text placed in the 3D world.</summary>
	public class TextMeshPro : TMP_Text
	{
	}

	/// <summary>Extra material part of a UI text (sprites, fallback fonts).</summary>
	public class TMP_SubMeshUI : MaskableGraphic
	{
	}
}
