/*
 * Item for list controls: numeric ID, display Name, untyped Val.
 */
using System.Runtime.InteropServices;

namespace Pomocne
{
	[ComVisible(false)]
	public class MyComboBoxList
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public object Val { get; set; }
	}
}
