/*
 * Builds a two-level TreeView of the enabled standard-code entries in c_standardCode under a
 * single root node. Level-1 rows become folders, and each folder's children are found by id prefix
 * with one query per folder. Each child links to dmwh.aspx in the frame named PageFrame, passing
 * the entry's table, two field names and title in the query string. A folder is expanded when one
 * of its children's table matches the "Table" query string.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using Microsoft.Web.UI.WebControls;

namespace Gmis.SysMsg
{
	/// <summary>
	/// dmwh_tree 的摘要说明。
	/// </summary>
	public class dmwh_tree : PageBase
	{
		protected System.Web.UI.WebControls.Label lbl_Curnodeid;
		protected System.Web.UI.WebControls.Label lbl_Error;
		protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
		protected System.Web.UI.WebControls.Label lblParentID;
		public Hashtable table;

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if(!Page.IsPostBack)
			{
				BindTree();
			} 
		}
		#endregion

		#region 数据绑定
		private void BindTree()
		{
			// isnull(Enable,'1') counts a null Enable as enabled.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from c_standardCode Where isnull(Enable,'1')='1' and levelid='1' order by sortid").Tables[0].DefaultView;
			// The tree is cleared first, and the root is attached only after every loop has
			// finished, so any exception leaves the tree empty.
			TreeView1.Nodes.Clear();
			bool bln=false;
			string codeTable="";
			string field1="";
			string field2="";
			string _table="";
			if (Request.QueryString["Table"]!=null)
				_table=Request.QueryString["Table"].ToString();
			try
			{
				TreeNode myNode = new TreeNode();
				myNode.ID="firstnode";
				myNode.ImageUrl = "img/img-globe.gif";
				myNode.Text = "所有标准码";
				string id="";
				foreach(DataRowView dr in dv)
				{
					TreeNode childNode = new TreeNode();
					childNode.ID=dr["codeTable"].ToString();
					childNode.Text=dr["codeName"].ToString();
					childNode.ImageUrl = "img/folder.png";
					id=dr["id"].ToString();
					// Children are rows whose id starts with the parent id but is not equal to it.
					// For example, parent "01" (length 2) matches "0101" and "010201", but not
					// "01" itself.
					DataView dv1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from c_standardCode Where substring(id,1," + id.Length.ToString() +")='" + id.Replace("'","''") + "' and id<>'" + id.Replace("'","''") + "' and isnull(Enable,'1')='1' order by sortid").Tables[0].DefaultView;
					// The flag is reset for each folder so that only the folder holding the
					// current table is expanded.
					bln=false;
					foreach(DataRowView dr1 in dv1)
					{
						TreeNode childNode2= new TreeNode();
						childNode2.ID=dr1["codeTable"].ToString();
						childNode2.Text=dr1["codeName"].ToString();
						childNode2.ImageUrl = "img/add.gif";  
						childNode2.Target="PageFrame";
						codeTable=dr1["codeTable"].ToString();
						if (codeTable==_table)
							bln=true;
						field1=dr1["codeField1"].ToString();
						field2=dr1["codeField2"].ToString();
						// Each child link carries the values needed for the list page to load the
						// chosen code table.
						childNode2.NavigateUrl="dmwh.aspx?Table=" + codeTable + "&Field1=" + field1 + "&Field2=" + field2 + "&Title=" + childNode2.Text;
						childNode2.Target="PageFrame";
						childNode.Nodes.Add(childNode2);
					}				
					if (bln) 
						childNode.Expanded =true;
					myNode.Nodes.Add(childNode);
				}
				myNode.Expanded=true;
				TreeView1.Nodes.Add(myNode);
			}
			catch
			{} 
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
