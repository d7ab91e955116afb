/*
 * Escapes text for XHTML. An existing "&amp;" is kept, and other ampersands and <, >, ", ' become
 * entities. For example "a &amp; b & <c>" gives "a &amp; b &amp; &lt;c&gt;".
 */
using System.Runtime.InteropServices;

namespace Pomocne
{
	[ComVisible(false)]
	public class PomocneHTML
	{
		public static string ConvertXHTMLEntities(string input)
		{
			string sReturn = input;
			sReturn = sReturn.Replace("&amp;", "amp_token");
			sReturn = sReturn.Replace("&", "&amp;");
			sReturn = sReturn.Replace("amp_token", "&amp;");
			//And the Greater/Less than signs we should always escape
			sReturn = sReturn.Replace("<", "&lt;");
			sReturn = sReturn.Replace(">", "&gt;");
			sReturn = sReturn.Replace("\"", "&quot;");
			sReturn = sReturn.Replace("'", "&apos;");

			return sReturn;
		}
	}
}
