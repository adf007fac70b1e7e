/*
 * Maintains yytk_bxcj rows, one per xh and kqbh, where kqbh is the term chosen in dlistxq. The
 * grid comes from DataQueryClass.GetEnglishMarkQuery, filtered by term, the SearchYx1 value and a
 * student code, with sort and page state in the session keys "englistMarkQuery" and "page". The
 * edit table tbedit is opened by cmdAdd or a row's update command. Typing an xh fills in the name,
 * sfzh, zy and both dropdowns from the student lookups, and BtnSave2 inserts or updates the
 * record. Linkbutton3 writes the grid out through PageCtrl.ExportDvToCsvFile.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Collections;
	using System.Data; 
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using LogicLayer;
	using GmisData;

	public class englishExamReport : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtstudentCode;
		protected System.Web.UI.WebControls.ImageButton BtnCancel;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList dlistrxfs;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton BtnSave2;
		protected System.Web.UI.WebControls.TextBox txtsfzh;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.HtmlControls.HtmlTable tbedit;
		protected System.Web.UI.WebControls.TextBox txtzy;
		protected System.Web.UI.WebControls.DropDownList dlistrxkl;
		protected System.Web.UI.WebControls.DropDownList dlistxq;
		protected System.Web.UI.WebControls.Label bmResult;
		protected System.Web.UI.WebControls.DropDownList dlistcs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected SearchYx SearchYx1;

		/// <summary>
		/// The dropdowns are bound before BindData because BindData reads dlistxq and SearchYx1.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				this.BindTerm();
				this.BindRxkl();
				this.BindRxqsfm();
				this.BindYX();
				this.BindData();
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			// "InitializeComponent" 添加任何初始化
			// 请勿使用代码编辑器修改它。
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
			this.BtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.BtnCancel_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.txtxh.TextChanged += new System.EventHandler(this.txtxh_TextChanged);
			this.BtnSave2.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSave2_Click);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindYX()
		{
			this.SearchYx1.BindDrop(true);
		}

		/// <summary>
		/// Only shows the edit table. It does not clear fields left over from an earlier edit.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			HtmlTable tedit=(HtmlTable) this.Page.FindControl("tbedit");
            tedit.Visible=true;
		}

		/// <summary>
		/// termCode is the value used as kqbh in every yytk_bxcj query on this page. The blank
		/// first item is what GetListIndex-style lookups and an unset term fall back to.
		/// </summary>
		private void BindTerm()
		{
			this.dlistxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termName");
			this.dlistxq.DataTextField="termName";
			this.dlistxq.DataValueField="termCode";
			this.dlistxq.DataBind();
			this.dlistxq.Items.Insert(0,new ListItem("",""));
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex > -1) 
			{ 		
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
   
			}
			LinkButton cl=(LinkButton)e.Item.FindControl("LinkButton1"); 
			if (cl !=null) cl.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");	
		}
		private void BindRxqsfm()
		{
			this.dlistrxfs.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select rxqsfm,rxqsf from dm_rxqsf order by rxqsfm");
			this.dlistrxfs.DataTextField="rxqsf";
			this.dlistrxfs.DataValueField="rxqsfm";
			this.dlistrxfs.DataBind();
			this.dlistrxfs.Items.Insert(0,new ListItem("",""));
		}

		private void BindRxkl()
		{
			this.dlistrxkl.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select rxklm,rxkl from dm_rxkl order by rxklm");
			this.dlistrxkl.DataTextField="rxkl";
			this.dlistrxkl.DataValueField="rxklm";
			this.dlistrxkl.DataBind();
			this.dlistrxkl.Items.Insert(0,new ListItem("",""));

		}


		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HtmlTable tedit=(HtmlTable) this.Page.FindControl("tbedit");
            tedit.Visible=false;		
		}



		/// <summary>
		/// An out-of-range stored page index makes DataBind throw. Unlike englishCreditGen, the
		/// retry jumps to the last page: if PageCount is 5, the index becomes 4.
		/// </summary>
		private void BindData()
		{
		DataView dvPlan= DataQueryClass.GetEnglishMarkQuery(this.dlistxq.SelectedValue,this.SearchYx1.yxValue.ToString(),this.txtstudentCode.Text) ;
            this.lblNum.Text="记录数共有：("+dvPlan.Count+")条";
            dvPlan.Sort=DataQueryClass.IsNull(Session["englistMarkQuery"],"").ToString();
            this.dgData.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(Session["page"],"0").ToString());
 
			dgData.DataSource=dvPlan;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex= dgData.PageCount-1;
				dgData.DataBind();
			}
		}


		/// <summary>
		/// Toggles between ascending and " desc" on repeated clicks of the same column, as in
		/// englishCreditGen.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(DataQueryClass.IsNull(Session["englistMarkQuery"],"").ToString() == e.SortExpression)
				Session["englistMarkQuery"] = e.SortExpression+" desc";
			else
				Session["englistMarkQuery"] = e.SortExpression;

			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_Unload(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Fires on the postback after the xh text has changed, and refills the edit form for that
		/// student.
		/// </summary>
		private void txtxh_TextChanged(object sender, System.EventArgs e)
		{
		  GetStudentInfo(txtxh.Text);	
		}
		/// <summary>
		/// The name, sfzh and zy fields are filled only when the lookup returns an XM. The code
		/// string must have at least three characters. With "012", "1" is selected in dlistrxfs,
		/// "2" is selected in dlistrxkl, and the leading "0" sets the bmResult message.
		/// </summary>
		private void GetStudentInfo(string id)
		{
			Hashtable studentHT=DataQueryClass.GetaStudentForAll(id);				
			if(studentHT["XM"]!=null)
			{
				this.txtxm.Text=studentHT["XM"].ToString();
				this.txtsfzh.Text=studentHT["SFZH"].ToString();
				this.txtzy.Text=studentHT["ZY"].ToString();
			}
			string xsrxkl=DataQueryClass.GetaStudentRxkl(id);
			//招生科类
			string zskl=xsrxkl.Substring(1,1);
			//入学考类
			string rxkl=xsrxkl.Substring(2,1);
			
			this.dlistrxfs.SelectedIndex= GetListIndex(dlistrxfs,zskl);
			this.dlistrxkl.SelectedIndex= GetListIndex(dlistrxkl,rxkl);

			if(xsrxkl.Substring(0,1)=="0") 
				this.bmResult.Text="该生为加强班学生!";
			else
				this.bmResult.Text="";
		}

		/// <summary>
		/// Returns the index of the first item whose value matches, or 0 when none does. Index 0 is
		/// the blank item in these lists, so an unknown code selects the blank.
		/// </summary>
		private int GetListIndex(DropDownList alist,string sval)
		{
			int listNum=0;
			for (int i=0;i<alist.Items.Count;i++)
				if(alist.Items[i].Value==sval)
				{
					listNum=i;
					break;
				}
			return listNum;
		}

		/// <summary>
		/// An sfzh that is not 15 or 18 characters long shows an alert and saves nothing.
		/// </summary>
		private void BtnSave2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql="";
			string typeAction="";
			if(Request.QueryString["Action"]!=null)
				typeAction=Request.QueryString["Action"].ToString();

			if (txtsfzh.Text.Length !=15 &txtsfzh.Text.Length !=18)			
				Response.Write("<script language=javascript>alert('身份证号长度不对，请重新输入!');</script>"); 
			else
			{
				// The existence check uses the trimmed xh together with the selected term, which
				// is the same key the update's WHERE clause uses.
				SqlParameter[] keyPrams={new SqlParameter("@xh",txtxh.Text.Trim()),new SqlParameter("@kqbh",dlistxq.SelectedValue)};
				DataTable myDataTable=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT xh FROM yytk_bxcj WHERE xh=@xh and kqbh=@kqbh",keyPrams).Tables[0];
				SqlParameter[] prams;
				if(myDataTable.Rows.Count<1)
				{
					sql="insert into yytk_bxcj(kqbh,xh,xm,sfzh,zydm,rxfs,rxkl,cs,bz) values(@kqbh,@xh,@xm,@sfzh,@zydm,@rxfs,@rxkl,@cs,@bz)";
					// zydm is the txtzy text from its second character, taking as many characters
					// as the index of the first space, then trimmed: "x0401 Name" gives "0401".
					prams=new SqlParameter[]{
						new SqlParameter("@kqbh",this.dlistxq.SelectedValue),
						new SqlParameter("@xh",this.txtxh.Text),
						new SqlParameter("@xm",this.txtxm.Text),
						new SqlParameter("@sfzh",this.txtsfzh.Text),
						new SqlParameter("@zydm",this.txtzy.Text.Substring(1,this.txtzy.Text.IndexOf(" ")).Trim()),
						new SqlParameter("@rxfs",this.dlistrxfs.SelectedValue),
						new SqlParameter("@rxkl",this.dlistrxkl.SelectedValue),
						new SqlParameter("@cs",this.dlistcs.SelectedValue),
						new SqlParameter("@bz",this.txtbz.Text)};
				}
				else
				{
					// An update changes only sfzh, cs and bz. The name, zydm, rxfs and rxkl keep
					// the values from the original insert.
					sql="update yytk_bxcj set sfzh=@sfzh,cs=@cs,bz=@bz where xh=@xh and kqbh=@kqbh";
					prams=new SqlParameter[]{
						new SqlParameter("@sfzh",this.txtsfzh.Text),
						new SqlParameter("@cs",this.dlistcs.SelectedValue),
						new SqlParameter("@bz",this.txtbz.Text),
						new SqlParameter("@xh",txtxh.Text),
						new SqlParameter("@kqbh",dlistxq.SelectedValue)};
				}
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,prams);			
				BindData();
			}
		}

		/// <summary>
		/// cs "1" selects dlistcs index 0. GetStudentInfo runs before sfzh is set because it
		/// overwrites txtsfzh whenever the student is found. Setting sfzh afterwards keeps the
		/// row's own value.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblID = (Label) e.Item.FindControl("lblxh");
			Label lblcs = (Label) e.Item.FindControl("lblcs");
			Label lblbz = (Label) e.Item.FindControl("lblbz");
			Label lblsfzh = (Label) e.Item.FindControl("lblsfzh");

		   
			string xh=lblID.Text;
			try
			{
				this.txtxh.Text=xh;
				this.txtbz.Text=lblbz.Text;
				this.dlistcs.SelectedIndex=(Convert.ToInt32(lblcs.Text) -1);
				this.GetStudentInfo(xh);
				this.txtsfzh.Text=lblsfzh.Text;
  
				HtmlTable tedit=(HtmlTable) this.Page.FindControl("tbedit");
				tedit.Visible=true;
			}
			catch(System.Exception ex)
			{
				// On any failure the message is shown as an alert and the grid is not rebound.
				Response.Write("<script language=javascript>alert('"+ex.Message+"');</script>"); 
				return;
			}
			this.BindData();
		}

		/// <summary>
		/// kqbh comes from the currently selected term, not from the row. The delete removes a row
		/// only when that row belongs to the selected term.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblID = (Label) e.Item.FindControl("lblxh");
			string sSql = "delete yytk_bxcj where XH=@xh and kqbh=@kqbh";
			SqlParameter[] prams={new SqlParameter("@xh",lblID.Text),new SqlParameter("@kqbh",dlistxq.SelectedValue)};
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sSql,prams);
			this.BindData();
		}

		/// <summary>
		/// Rebinds first so the grid holds the current filtered data. Then it writes the return
		/// value of ExportDvToCsvFile for columns 0 through the last column, named after the
		/// selected term's text.
		/// </summary>
		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			this.BindData();
	
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,this.dlistxq.SelectedItem.Text+"省学位英语统考报名表"));  
			
		} 
	}
}
