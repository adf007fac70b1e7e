namespace BelbedorReport
{
	/// <summary>
	/// 报表数据项(沿用 NsoftReport.QueryDataItemBean)
	/// </summary>
	public class QueryDataItemBean : NsoftReport.QueryDataItemBean
	{
	}
}
