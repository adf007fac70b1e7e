/*
 * Holds everything one printable report needs and passes it through Session from the page that
 * builds it to doPrint. The caller sets the data items and result sets, runs
 * QueryModule.dataToArray to fill the display rows, and then stores the bean under the key doPrint
 * receives as reportID. doPrint reads only the title, the header and footer texts, the begin and
 * end texts, the data items and the display rows.
 */
using System.Collections;

namespace NsoftReport
{
	/// <summary>
	/// 报表定义:数据项、结果集、页眉页脚和打印参数,存入 Session 后由 doPrint.aspx 输出
	/// </summary>
	public class QueryDefBean
	{
		private ArrayList dataItems = new ArrayList();		//QueryDataItemBean
		private ArrayList resultSets = new ArrayList();		//DataTable
		/// <summary>
		/// Starts as an empty array, so doPrint prints a header row and no data rows if dataToArray
		/// was never run.
		/// </summary>
		private string[][] data = new string[0][];			//dataToArray 生成的显示数据
		/// <summary>
		/// Text fields start as "" so doPrint's encoding and footer Replace calls get a non-null
		/// string unless a setter is passed null.
		/// </summary>
		private string queryName = "", printPara = "", title = "";
		private string headerLeftText = "", headerCenterText = "", headerRightText = "";
		private string footerLeftText = "", footerCenterText = "", footerRightText = "";
		private string beginText = "", endText = "", groupItems = "", rowItems = "", colItems = "", tempUrl = "";
		/// <summary>
		/// These ints default to 0; setQueryType accepts a long and casts it to int.
		/// </summary>
		private int queryType, colNumber, colSpace, pageSize, reportType;

		public void setDataItems(ArrayList value) { dataItems = value; }
		public ArrayList getDataItems() { return dataItems; }
		public void setResultSets(ArrayList value) { resultSets = value; }
		public ArrayList getResultSets() { return resultSets; }
		public void setData(string[][] value) { data = value; }
		public string[][] getData() { return data; }
		public void setQueryName(string value) { queryName = value; }
		public void setQueryType(long value) { queryType = (int)value; }
		public void setPrintPara(string value) { printPara = value; }
		public void setHeaderLeftText(string value) { headerLeftText = value; }
		public string getHeaderLeftText() { return headerLeftText; }
		public void setHeaderCenterText(string value) { headerCenterText = value; }
		public string getHeaderCenterText() { return headerCenterText; }
		public void setHeaderRightText(string value) { headerRightText = value; }
		public string getHeaderRightText() { return headerRightText; }
		public void setFooterLeftText(string value) { footerLeftText = value; }
		public string getFooterLeftText() { return footerLeftText; }
		public void setFooterCenterText(string value) { footerCenterText = value; }
		public string getFooterCenterText() { return footerCenterText; }
		public void setFooterRightText(string value) { footerRightText = value; }
		public string getFooterRightText() { return footerRightText; }
		public void setColNumber(int value) { colNumber = value; }
		public void setColSpace(int value) { colSpace = value; }
		public void setPageSize(int value) { pageSize = value; }
		public void setBeginText(string value) { beginText = value; }
		public string getBeginText() { return beginText; }
		public void setEndText(string value) { endText = value; }
		public string getEndText() { return endText; }
		public void setReportType(int value) { reportType = value; }
		public void setGroupItems(string value) { groupItems = value; }
		public void setRowItems(string value) { rowItems = value; }
		public void setColItems(string value) { colItems = value; }
		public void setTempUrl(string value) { tempUrl = value; }
		public void setTitle(string value) { title = value; }
		public string getTitle() { return title; }
	}
}
