// Stand-in for the iOfficeWebControls CheckedListBox (a third-party product that can't be had here):
// written from the pages' calls (DataSource, DataBind, Items with Selected/Value/Text); a list of
// check boxes bound to a data source, as DataTextField/DataValueField in the view say.
using System.Web.UI.WebControls;

namespace iOfficeWebControls
{
	public class CheckedListBox : CheckBoxList
	{
	}
}
