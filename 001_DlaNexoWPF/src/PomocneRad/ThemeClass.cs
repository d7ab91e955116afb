/*
 * Pairs a display name with a Telerik Theme and exposes a fixed, shared list of five entries. In
 * each entry, Name equals the string its Theme is built from.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace PomocneRad
{
	public class ThemeClass
	{
		public string Name { get; set; }
		public Theme Theme { get; set; }

		public static List<ThemeClass> ListaTheme { get; } = new List<ThemeClass>
		{
			new ThemeClass { Name = "Office2016", Theme = new Theme("Office2016") },
			new ThemeClass { Name = "Windows8", Theme = new Theme("Windows8") },
			new ThemeClass { Name = "Fluent", Theme = new Theme("Fluent") },
			new ThemeClass { Name = "Material", Theme = new Theme("Material") },
			new ThemeClass { Name = "Crystal", Theme = new Theme("Crystal") }
		};
	}
}
