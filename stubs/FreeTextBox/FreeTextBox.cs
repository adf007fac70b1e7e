// Stand-in for the FreeTextBox HTML editor control (a third-party product that can't be had here):
// written from the pages' calls; a <textarea> holding the HTML in Text, posted back as typed.
// A page that posts HTML with it needs ValidateRequest="false", as with the editor it stands in for.
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
	public class FreeTextBox : TextBox
	{
		public FreeTextBox()
		{
			TextMode = TextBoxMode.MultiLine;
			Rows = 12;
			Columns = 80;
		}
	}
}
