/*
 * Describes one report column. QueryModule.dataToArray uses the item name to pick a DataTable
 * column and skips items whose visible flag is false. doPrint prints the label of each visible
 * item as a header. Fields start as empty strings, zero and visible, and setDataType narrows the
 * long it receives to int.
 */
namespace NsoftReport
{
	/// <summary>
	/// 报表数据项(一列)的定义
	/// </summary>
	public class QueryDataItemBean
	{
		private int itemID;
		private string itemName = "";
		private string label = "";
		private int dataType;			//2 数值, 12 字符
		private int displayWidth;
		private string displayMask = "";
		private bool visible = true;

		public void setItemID(int value) { itemID = value; }
		public void setItemName(string value) { itemName = value; }
		public string getItemName() { return itemName; }
		public void setLabel(string value) { label = value; }
		public string getLabel() { return label; }
		public void setDataType(long value) { dataType = (int)value; }
		public int getDataType() { return dataType; }
		public void setDisplayWidth(int value) { displayWidth = value; }
		public void setDisplayMask(string value) { displayMask = value; }
		public void setVisible(bool value) { visible = value; }
		public bool getVisible() { return visible; }
	}
}
