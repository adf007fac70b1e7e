namespace Gmis
{
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Mono 的 DataGrid: web.config 的 tagMapping 让各页的 asp:DataGrid 用它。
	/// Mono 的分页链接要到取 UniqueID 时才有编号, 而 ItemCreated 里的 FindControl 先建好了查找缓存,
	/// 回发时就找不到被点的分页链接。这里在 ItemCreated 之前给分页链接编号。
	/// 页号超出页数时 .NET 的 DataBind 抛出异常, 各页在 catch 里回到末页; Mono 不抛, 只显示空页, 这里照 .NET 抛出。
	/// </summary>
	public class MonoDataGrid : DataGrid
	{
		protected override void OnItemCreated(DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Pager)
				for(int i=0;i<e.Item.Cells[0].Controls.Count;i++)
					if(e.Item.Cells[0].Controls[i] is LinkButton)
						e.Item.Cells[0].Controls[i].ID="page"+i;
			base.OnItemCreated(e);
		}

		public override void DataBind()
		{
			base.DataBind();
			if(AllowPaging && CurrentPageIndex>0 && CurrentPageIndex>=PageCount)
				throw new System.Web.HttpException("Invalid CurrentPageIndex value. It must be >= 0 and < the PageCount.");
		}
	}
}
