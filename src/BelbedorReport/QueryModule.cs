namespace BelbedorReport
{
	/// <summary>
	/// 报表数据处理(沿用 NsoftReport.QueryModule)
	/// </summary>
	public class QueryModule
	{
		/// <summary>
		/// 把结果集按可见的数据项取成字符串数组
		/// </summary>
		public QueryDefBean dataToArray(QueryDefBean bean)
		{
			new NsoftReport.QueryModule().dataToArray(bean);
			return bean;
		}
	}
}
