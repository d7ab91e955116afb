/*
 * Stores a window's size, position and maximized state as one string: five values joined with ';'
 * in invariant culture, then Base64-encoded UTF-8. FromString reverses this.
 */
using System;
using System.Globalization;
using System.Text;

namespace DlaNexo_WPF.Wspolne
{
	[Serializable]
	class FormSizeSaverSettings
	{
		public double Height;
		public double Width;
		public double YLoc;
		public double XLoc;
		public bool Maximized;

		public override string ToString()
		{
			// "R" round-trips each double exactly, e.g. Height 600.5 and Width 800 start the text
			// as "600.5;800;".
			var text = string.Join(";",
				Height.ToString("R", CultureInfo.InvariantCulture),
				Width.ToString("R", CultureInfo.InvariantCulture),
				YLoc.ToString("R", CultureInfo.InvariantCulture),
				XLoc.ToString("R", CultureInfo.InvariantCulture),
				Maximized.ToString(CultureInfo.InvariantCulture));
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}
		internal static FormSizeSaverSettings FromString(string value)
		{
			try
			{
				var parts = Encoding.UTF8.GetString(Convert.FromBase64String(value)).Split(';');
				return new FormSizeSaverSettings
				{
					Height = double.Parse(parts[0], CultureInfo.InvariantCulture),
					Width = double.Parse(parts[1], CultureInfo.InvariantCulture),
					YLoc = double.Parse(parts[2], CultureInfo.InvariantCulture),
					XLoc = double.Parse(parts[3], CultureInfo.InvariantCulture),
					Maximized = bool.Parse(parts[4])
				};
			}
			catch (Exception)
			{
				// Bad Base64, null input, fewer than five parts or an unparsable value all yield
				// zero sizes, zero position and Maximized false.
				return new FormSizeSaverSettings();
			}
		}
	}
}
