/*
 * Plain data holder for an operator: identifier, display name and login.
 */
using System.Runtime.InteropServices;

namespace Pomocne
{
	[ComVisible(false)]
	public class MyUserComboBoxList
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public string Login { get; set; }
	}
}
