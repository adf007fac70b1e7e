/*
 * Lists xj rows for the filters chosen on the page, left-joined with their jxj_jcshjt values, and
 * lets the user set jebz, qfsj and jssj either in bulk for checked rows or row by row from text
 * boxes in the grid. Filter values are kept in the "jcshjt" cookie, written by SaveSelCookie and
 * read back by BindDrop on a fresh load. Page index and sort are kept in the session keys
 * "jcshjtpage" and "jcshjtsort", which BindData reads on every bind. Each write uses a count check
 * and then either an insert or an update, and rebinds after it succeeds. The grid's update command
 * leads to jcshjt_ydxx.aspx for one row.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.Scholarship
{
	/// <summary>
	/// jcshjt 的摘要说明。
	/// </summary>
	public class jcshjt : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dronj;
		protected System.Web.UI.WebControls.DropDownList droxslb;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtqfsj1;
		protected System.Web.UI.WebControls.TextBox txtjssj1;
		protected System.Web.UI.WebControls.Button btnplqfsj;
		protected System.Web.UI.WebControls.Button btnpljssj;
		protected System.Web.UI.WebControls.Button btnplbz;
		protected System.Web.UI.WebControls.TextBox txtjebz1;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.DropDownList drpydxx;
		protected Gmis.SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(!Page.IsPostBack)
			{
				BindDrop();
				// On a first load the grid is filled only when SearchYx1 already has a value;
				// otherwise it stays empty until a query is run.
				if(SearchYx1.yxValue!="")  BindData();
			}
		}
		#region 绑定下拉列表
		/// <summary>
		/// This must run before BindData, because BindData reads SelectedValue from these lists.
		/// drpydxx is not filled here; only its selection is restored from the cookie.
		/// </summary>
		private void BindDrop()
		{
			//绑定学院系统下拉框
			SearchYx1.BindDrop(true);
			//绑定学生类别下拉
			droxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xslbm,xslb from dm_xslb").Tables[0].DefaultView;
			droxslb.DataTextField="xslb";
			droxslb.DataValueField="xslbm";
			droxslb.DataBind();
			// The blank-valued first entry means no filter: BindData adds a condition only when
			// the selected value is not "".
			droxslb.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--全部--",""));
			//绑定年级下拉
			dronj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select Distinct nj from xj order by nj desc").Tables[0].DefaultView;
			dronj.DataTextField="nj";
			dronj.DataValueField="nj";
			dronj.DataBind();
			dronj.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--全部--",""));
			//查询条件
			System.Web.HttpCookie cook = Request.Cookies["jcshjt"];
			if(cook!=null)
			{
				PageCtrl.SetDrpValue(dronj,cook.Values["nj"]);
				PageCtrl.SetDrpValue(droxslb,cook.Values["xslb"]);
				PageCtrl.SetDrpValue(drpydxx,cook.Values["ydxx"]);
				txtxh.Text=cook.Values["xh"];
			}
		}
		#endregion
		#region DataBind
		private void  BindData()
		{
			// The left joins keep xj rows that have no jxj_jcshjt row, so jebz, qfsj and jssj come
			// back null for them. The ydxx column shows one of two literals, depending on whether
			// any jxj_jcshjt_ydxx row exists for that xh.
			string sqlstr="select a.xh,xm,c.xsmc,d.zymc,b.jebz,b.qfsj,b.jssj,ydxx=(select case when (select count(*) from jxj_jcshjt_ydxx where xh=a.xh)>0 then '有' else '无' end) ";
			// "where 1=1" lets each optional filter below be added with a leading " and" whatever
			// came before it.
			sqlstr=sqlstr+"from xj a left join jxj_jcshjt b on a.xh=b.xh left join py_xs c on a.yxsh=c.xsbh left join v_zy d on left(a.xsfl,1)+a.zydm=d.id where 1=1 ";
			// Parameters are gathered next to the SQL text and turned into a SqlParameter[] when
			// the query runs.
			ArrayList parms=new ArrayList();
			if(SearchYx1.yxValue!="")
			{
				sqlstr=sqlstr+" and a.yxsh=@yxsh ";
				parms.Add(new SqlParameter("@yxsh",SearchYx1.yxValue));
			}
			if(dronj.SelectedValue!="")
			{
				sqlstr=sqlstr+" and a.nj=@nj ";
				parms.Add(new SqlParameter("@nj",dronj.SelectedValue));
			}
			if(droxslb.SelectedValue!="")
			{
				sqlstr=sqlstr+" and a.xslb=@xslb";
				parms.Add(new SqlParameter("@xslb",droxslb.SelectedValue));
			}
			if(txtxh.Text.Trim()!="")
			{
				sqlstr=sqlstr+" and a.xh=@xh ";
				parms.Add(new SqlParameter("@xh",txtxh.Text.Trim()));
			}
			// "1" keeps only xh values that have jxj_jcshjt_ydxx rows and "0" only those without;
			// any other value adds no condition.
			if(drpydxx.SelectedValue=="1")
				sqlstr=sqlstr+" and a.xh in (select xh from jxj_jcshjt_ydxx)";
			if(drpydxx.SelectedValue=="0")
				sqlstr=sqlstr+" and a.xh not in (select xh from jxj_jcshjt_ydxx)";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlstr,(SqlParameter[])parms.ToArray(typeof(SqlParameter))).Tables[0].DefaultView;
			// The count is taken over the whole result, not just the page shown.
			lblNum.Text="信息列表：共"+dv.Count+"人";
			dgData.CurrentPageIndex=int.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["jcshjtpage"],"0").ToString());
			dv.Sort=Nsoft.Common.PageBase.ts.IsNull(Session["jcshjtsort"],"").ToString();
			// sPageSize comes from the base page and must be an integer string, or int.Parse
			// throws.
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			// The stored page index can point past the end once a narrower filter shrinks the
			// result. For example, index 4 is kept but only 2 pages remain, so DataBind throws.
			// The catch then moves to the last page and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
	
		#endregion
		#region 保存cookie
		/// <summary>
		/// Only the four filter values are stored here; the SearchYx1 selection is not part of the
		/// cookie.
		/// </summary>
		private void SaveSelCookie()
		{
			System.Web.HttpCookie cook = new System.Web.HttpCookie("jcshjt");
			cook.Values.Add("nj",dronj.SelectedValue);
			cook.Values.Add("xslb",droxslb.SelectedValue);
			cook.Values.Add("ydxx",drpydxx.SelectedValue);
			cook.Values.Add("xh",txtxh.Text.Trim());			
			Response.AppendCookie(cook);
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
			this.btnplqfsj.Click += new System.EventHandler(this.btnplqfsj_Click);
			this.btnpljssj.Click += new System.EventHandler(this.btnpljssj_Click);
			this.btnplbz.Click += new System.EventHandler(this.btnplbz_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 数据表格ItemCreated事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex >-1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion
		
		#region 查询
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveSelCookie();
			BindData();
		}
		#endregion

		#region  翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index must be stored before rebinding, because BindData takes the page index
			// from the session and not from the event.
			Session["jcshjtpage"]=e.NewPageIndex;
			BindData();
		}
		#endregion
		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
		#region  排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sorting the same column again toggles the direction. Clicking "xm" stores "xm", a
			// second click matches and stores "xm desc", and a third click no longer matches, so
			// it stores "xm" again.
			if(Nsoft.Common.PageBase.ts.IsNull(Session["jcshjtsort"],"").ToString()==e.SortExpression)
				Session["jcshjtsort"]=e.SortExpression+" desc";
			else
				Session["jcshjtsort"]=e.SortExpression;
			BindData();
		}
		#endregion
		#region 批量更新起发时间
		/// <summary>
		/// Writes one qfsj value to every checked row. A new jxj_jcshjt row gets null for jebz and
		/// jssj, and an existing row has only qfsj changed.
		/// </summary>
		private void btnplqfsj_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(txtqfsj1.Text=="")
				{
					PageCtrl.ShowMessage(this,"请设置起发时间！");
					return;
				}
					
				string strID="";
				string sqlstr="";
				// The code splits this result on ',' and treats "" as nothing checked.
				strID=PageCtrl.GetChkID(dgData,1);//获取选中项的ID号
				string strid=strID.ToString(); 
				string[] result; 
				result = strid.Split(','); 	
				// The empty case is tested on strID, so the single empty element that Split
				// returns for "" is never written.
				if(strID=="")
					PageCtrl.ShowMessage(this,"请选择学生！");
				else 
				{
					for (int i=0;i<result.Length;i++)
					{
						// Each xh is written with its own statements. If one throws, the rows
						// before it stay written, the error text is shown and no rebind takes
						// place.
						if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from jxj_jcshjt where xh=@xh",new SqlParameter("@xh",result[i].ToString())).ToString()=="0")
						{
							sqlstr="insert into jxj_jcshjt(xh,jebz,qfsj,jssj) select @xh,null,@qfsj,null";
						}
						else
						{
							sqlstr="update jxj_jcshjt set qfsj=@qfsj where xh=@xh";
						}

						// The text box value is passed as a string, so converting it to the column
						// type is left to the database.
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr,new SqlParameter("@xh",result[i].ToString()),new SqlParameter("@qfsj",txtqfsj1.Text));
					}
					PageCtrl.ShowMessage(this,"批量更新成功！");
					BindData();
				}				
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"更新出错！错误信息："+err.Message.ToString());
			}
		}
		#endregion

		#region 批量更新结束时间
		/// <summary>
		/// Works like the qfsj bulk update, but sets only jssj and inserts null for jebz and qfsj.
		/// </summary>
		private void btnpljssj_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(txtjssj1.Text=="")
				{
					PageCtrl.ShowMessage(this,"请设置结束时间！");
					return;
				}
					
				string strID="";
				string sqlstr="";
				strID=PageCtrl.GetChkID(dgData,1);//获取选中项的ID号
				string strid=strID.ToString(); 
				string[] result; 
				result = strid.Split(','); 	
				if(strID=="")
					PageCtrl.ShowMessage(this,"请选择学生！");
				else 
				{
					for (int i=0;i<result.Length;i++)
					{
						if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from jxj_jcshjt where xh=@xh",new SqlParameter("@xh",result[i].ToString())).ToString()=="0")
						{
							sqlstr="insert into jxj_jcshjt(xh,jebz,qfsj,jssj) select @xh,null,null,@jssj";
						}
						else
						{
							sqlstr="update jxj_jcshjt set jssj=@jssj where xh=@xh";
						}

						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr,new SqlParameter("@xh",result[i].ToString()),new SqlParameter("@jssj",txtjssj1.Text));
					}
					PageCtrl.ShowMessage(this,"批量更新成功！");
					BindData();
				}				
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"更新出错！错误信息："+err.Message.ToString());
			}
		}
		#endregion

		#region 批量更新金额标准
		/// <summary>
		/// Works like the other bulk updates, but sets only jebz and inserts null for qfsj and
		/// jssj.
		/// </summary>
		private void btnplbz_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(txtjebz1.Text=="")
				{
					PageCtrl.ShowMessage(this,"请设置金额标准！");
					return;
				}
					
				string strID="";
				string sqlstr="";
				strID=PageCtrl.GetChkID(dgData,1);//获取选中项的ID号
				string strid=strID.ToString(); 
				string[] result; 
				result = strid.Split(','); 	
				if(strID=="")
					PageCtrl.ShowMessage(this,"请选择学生！");
				else 
				{
					for (int i=0;i<result.Length;i++)
					{
						if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from jxj_jcshjt where xh=@xh",new SqlParameter("@xh",result[i].ToString())).ToString()=="0")
						{
							sqlstr="insert into jxj_jcshjt(xh,jebz,qfsj,jssj) select @xh,@jebz,null,null";
						}
						else
						{
							sqlstr="update jxj_jcshjt set jebz=@jebz where xh=@xh";
						}

						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr,new SqlParameter("@xh",result[i].ToString()),new SqlParameter("@jebz",txtjebz1.Text));
					}
					PageCtrl.ShowMessage(this,"批量更新成功！");
					BindData();
				}				
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"更新出错！错误信息："+err.Message.ToString());
			}
		}
		#endregion

		#region 保存
		/// <summary>
		/// Saves every row on the current grid page, checked or not, from its txtjebz, txtqfsj and
		/// txtjssj boxes. An update overwrites all three columns, so a cleared box sets that column
		/// to null.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sqlstr="";
				for(int i=0;i<dgData.Items.Count;i++)
				{
					TextBox txt=(TextBox)dgData.Items[i].FindControl("txtjebz");
					TextBox txt2=(TextBox)dgData.Items[i].FindControl("txtqfsj");
					TextBox txt3=(TextBox)dgData.Items[i].FindControl("txtjssj");
					// The xh comes from the text of cell 1; dgData_UpdateCommand reads the same
					// cell.
					string xh=((TableRow)dgData.Items[i]).Cells[1].Text;
					if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from jxj_jcshjt where xh=@xh",new SqlParameter("@xh",xh.ToString())).ToString()=="0")
					{
						sqlstr="insert into jxj_jcshjt(xh,jebz,qfsj,jssj) select @xh,";
						// An empty amount is written as null rather than passed as an empty
						// string. Empty dates are likewise passed as null.
						if(txt.Text=="")
							sqlstr=sqlstr+"null,";
						else
							sqlstr=sqlstr+"@jebz,";
						sqlstr=sqlstr+"@qfsj,@jssj";
					}
					else
					{
						sqlstr="update jxj_jcshjt set qfsj=@qfsj,jssj=@jssj,";
						if(txt.Text=="")
							sqlstr=sqlstr+"jebz=null ";
						else
							sqlstr=sqlstr+"jebz=@jebz ";
						sqlstr=sqlstr+" where xh=@xh";
					}
					// @jebz is always supplied, even when the SQL text uses the literal null
					// instead of referring to it.
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr,new SqlParameter("@xh",xh.ToString()),new SqlParameter("@jebz",txt.Text),new SqlParameter("@qfsj",txt2.Text==""?(object)DBNull.Value:txt2.Text),new SqlParameter("@jssj",txt3.Text==""?(object)DBNull.Value:txt3.Text));
				}
				PageCtrl.ShowMessage(this,"保存成功！");
				BindData();
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"更新出错！错误信息："+err.Message.ToString());
			}
		}

		#endregion

		/// <summary>
		/// The grid's update command is used for navigation: the filters are saved first so that
		/// BindDrop can restore them when the user comes back, and the xh from cell 1 is passed in
		/// the query string.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			SaveSelCookie();
			Response.Redirect("jcshjt_ydxx.aspx?xh="+((TableRow)e.Item).Cells[1].Text);
		}
	}
}
