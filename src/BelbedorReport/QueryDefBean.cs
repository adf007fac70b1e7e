namespace BelbedorReport
{
	/// <summary>
	/// 报表定义(沿用 NsoftReport.QueryDefBean), 存入 Session 后由 BelbedorReport/doPrint.aspx 输出
	/// </summary>
	public class QueryDefBean : NsoftReport.QueryDefBean
	{
	}
}
