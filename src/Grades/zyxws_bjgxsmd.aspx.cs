/*
 * Lists failed course results from the stored procedure P_cj_bjgxsmx, filtered by student
 * category, grade year, school, course and a resit flag. The first request fills the filter lists
 * and binds the grid once, and later postbacks rebind through BindData. Query needs a category and
 * a year before it runs, while the sort and paging handlers and the checkbox rebind with whatever
 * is selected. The sort expression and the 0-based page index live in the session, so they survive
 * between requests. Print builds a report definition and hands it to the print page through the
 * session, and the export link writes a dBase file.
 */
using System;
using System.Web.UI.WebControls;

namespace Gmis.Grades
{
	/// <summary>
	/// 名称：zyxws_bjgxsmd.aspx
	/// 模块：成绩管理→查询统计→不及格学生名单
	/// </summary>
	public class zyxws_bjgxsmd : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.CheckBox chkbk;
		protected System.Web.UI.WebControls.DropDownList drpkc;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request fills the lists, because rebinding them on a postback would
			// reset the user's selections held in view state.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			// Only categories whose xsfl starts with '2' are offered, and code 'D' is left out;
			// the blank item inserted after DataBind gives an empty value, which the queries treat
			// as no filter.
			string sqlstr = "select * from DM_XSLB where xsfl like '2%' and xslbm<>'D'";
			drpxslb.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sqlstr).Tables[0].DefaultView;			
			drpxslb.DataTextField = "XSLB";
			drpxslb.DataValueField= "XSLBM";			
			drpxslb.DataBind();
			drpxslb.Items.Insert(0,new ListItem("--请选择--",""));	
			
			sqlstr = "select distinct nj from xj order by nj desc";
			drpnj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sqlstr).Tables[0].DefaultView;			
			drpnj.DataTextField = "nj";
			drpnj.DataValueField= "nj";			
			drpnj.DataBind();
			drpnj.Items.Insert(0,new ListItem("--请选择--",""));	

			// The Gmis_LoginUserYx session key must be set, since a missing key throws on
			// ToString. When it is non-empty, the school list is limited with LIKE @yx and gets no
			// blank item, so the first matching school stays selected and the user cannot choose
			// all schools.
			if(Session["Gmis_LoginUserYx"].ToString()!="")
			{
				System.Data.SqlClient.SqlParameter[] yxParm = { new System.Data.SqlClient.SqlParameter("@yx", Session["Gmis_LoginUserYx"].ToString()) };
				drpyx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from py_xs where xsbh like @yx order by xsbh",yxParm).Tables[0].DefaultView;
				drpyx.DataTextField = "xsmc";
				drpyx.DataValueField= "xsbh";			
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				drpyx.DataTextField = "xsmc";
				drpyx.DataValueField= "xsbh";			
				drpyx.DataBind();
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));	
			}
			// BindKc comes last because it reads SelectedValue from the three lists bound just
			// above.
			BindKc();
		}
		private void BindKc()
		{
			// Lists each course with at least one score below its pass mark. The mark is xwkjgcj
			// when xwk='1', otherwise fxwkjgcj, and a null mark counts as 0; for example xwk='1',
			// xwkjgcj=60 and cj=55 lists the course.
			string SqlStr = " select distinct a.kcbh ,a.kcbh+' '+b.kcmc as kcmc  from  py_cj a";
			SqlStr += " left join py_kc b on a.kcbh=b.kcbh ";
			SqlStr += " left join xj c on a.xh=c.xh";
			SqlStr += " where a.cj < case when a.xwk='1' then isnull(xwkjgcj,0) else isnull(fxwkjgcj,0) end";
			SqlStr += " and left(c.xsfl,1)='2'and c.status='1' and b.pybj<>'2'";

			// A condition is added only for a non-empty selection, and it is added together with
			// its parameter, so the SQL text and the parameter array always match.
			System.Collections.ArrayList parms = new System.Collections.ArrayList();
			if(drpyx.SelectedValue!=""){SqlStr+=" and c.yxsh=@yxsh";parms.Add(new System.Data.SqlClient.SqlParameter("@yxsh",drpyx.SelectedValue));}
			if(drpxslb.SelectedValue!=""){SqlStr+=" and c.xslb=@xslb";parms.Add(new System.Data.SqlClient.SqlParameter("@xslb",drpxslb.SelectedValue));}
			if(drpnj.SelectedValue!=""){SqlStr+=" and c.nj=@nj ";parms.Add(new System.Data.SqlClient.SqlParameter("@nj",drpnj.SelectedValue));}

			SqlStr += " order by a.kcbh ";

			drpkc.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,SqlStr,(System.Data.SqlClient.SqlParameter[])parms.ToArray(typeof(System.Data.SqlClient.SqlParameter))).Tables[0].DefaultView;
			drpkc.DataTextField = "kcmc";
			drpkc.DataValueField= "kcbh";
			drpkc.DataBind();
			drpkc.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			// The procedure gets five parameters in this order. Blank school and course become the
			// '%' wildcard, blank category and year are passed as empty strings, and bkbj is '1'
			// or '0' from the checkbox.
			System.Data.SqlClient.SqlParameter[] parm = new System.Data.SqlClient.SqlParameter[5];
			parm[0] = new System.Data.SqlClient.SqlParameter("@xslb", System.Data.SqlDbType.VarChar);
			parm[0].Value=this.drpxslb.SelectedValue;
			parm[1] = new System.Data.SqlClient.SqlParameter("@nj", System.Data.SqlDbType.VarChar);
			parm[1].Value=this.drpnj.SelectedValue;	
			parm[2] = new System.Data.SqlClient.SqlParameter("@yx",System.Data.SqlDbType.VarChar);
			if(drpyx.SelectedValue!="")parm[2].Value=this.drpyx.SelectedValue;
			else parm[2].Value="%";
			parm[3] = new System.Data.SqlClient.SqlParameter("@kcbh", System.Data.SqlDbType.VarChar);	
			if(drpkc.SelectedValue.Equals(""))parm[3].Value="%";
			else parm[3].Value=this.drpkc.SelectedValue;
			parm[4]= new System.Data.SqlClient.SqlParameter("@bkbj", System.Data.SqlDbType.VarChar);	
			if(chkbk.Checked)parm[4].Value="1";
			else parm[4].Value="0";
			
			System.Data.DataView dataView = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.StoredProcedure,"P_cj_bjgxsmx",parm).Tables[0].DefaultView;
			
			// The count is the number of all returned rows, not just the rows on the current page.
			lblNum.Text="(共:" + dataView.Table.Rows.Count.ToString()+"人次)";
			// The page index is 0-based and defaults to 0; an empty stored sort string leaves the
			// view unsorted.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["fxlsbjgxsmdpage"],"0").ToString());	
			dataView.Sort=ts.IsNull(this.Session["fxlsbjgxsmdsort"],"").ToString();
			// sPageSize comes from the base page and must parse as an integer.
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dataView;
			// A page index kept from a larger result can be out of range; for example, stored page
			// 4 with only 2 pages now makes DataBind throw, and the retry binds the last page
			// instead.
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

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.chkbk.CheckedChanged += new System.EventHandler(this.chkbk_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Without a category and a year, the page shows an alert and then reloads its own
			// path, which is a fresh GET that resets the form.
			if(drpxslb.SelectedValue.Equals("")||drpnj.SelectedValue.Equals(""))
			{
				Response.Write("<script>alert('请选择学生类别和年级')</script>");
				Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");						
			}
			else
				BindData();		
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");			
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");				
			}	
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again stores "col desc". A third click finds "col desc",
			// which differs from "col", so the sort goes back to ascending.
			if(ts.IsNull(this.Session["fxlsbjgxsmdsort"],"").ToString()==e.SortExpression)
				this.Session["fxlsbjgxsmdsort"]=e.SortExpression+" desc";
			else
				this.Session["fxlsbjgxsmdsort"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's 0-based index is stored unchanged, matching the "0" default read in
			// BindData.
			this.Session["fxlsbjgxsmdpage"]=e.NewPageIndex;
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// The report comes from a new procedure call with the same parameters as BindData, and
			// its columns are described from the grid's columns.
			BelbedorReport.QueryDefBean __queryDef = new BelbedorReport.QueryDefBean();
			//设置数据源
			System.Collections.ArrayList __dataSources = new  System.Collections.ArrayList();
			System.Collections.ArrayList __dataItems = new  System.Collections.ArrayList ();

			//取数据
			System.Data.SqlClient.SqlParameter[] parm = new System.Data.SqlClient.SqlParameter[5];
			parm[0] = new System.Data.SqlClient.SqlParameter("@xslb", System.Data.SqlDbType.VarChar);
			parm[0].Value=this.drpxslb.SelectedValue;
			parm[1] = new System.Data.SqlClient.SqlParameter("@nj", System.Data.SqlDbType.VarChar);
			parm[1].Value=this.drpnj.SelectedValue;	
			parm[2] = new System.Data.SqlClient.SqlParameter("@yx",System.Data.SqlDbType.VarChar);
			if(drpyx.SelectedValue!="")parm[2].Value=this.drpyx.SelectedValue;
			else parm[2].Value="%";
			parm[3] = new System.Data.SqlClient.SqlParameter("@kcbh", System.Data.SqlDbType.VarChar);	
			if(drpkc.SelectedValue.Equals(""))parm[3].Value="%";
			else parm[3].Value=this.drpkc.SelectedValue;
			parm[4]= new System.Data.SqlClient.SqlParameter("@bkbj", System.Data.SqlDbType.VarChar);	
			if(chkbk.Checked)parm[4].Value="1";
			else parm[4].Value="0";
			
			System.Data.DataTable dtSource=	GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.StoredProcedure,"P_cj_bjgxsmx",parm).Tables[0];
			__dataSources.Add(dtSource);
			
			// Widths are matched to the grid columns by position. The grid must have at most nine
			// columns, each a BoundColumn whose DataField exists in the result, or the cast or
			// lookup fails.
			int[] __displayWidth = {8,8,15,10,20,20,5,10,18};
			for(int i=0;i<this.dgData.Columns.Count;i++)
			{
				BelbedorReport.QueryDataItemBean __qitem = new BelbedorReport.QueryDataItemBean();
				System.Web.UI.WebControls.BoundColumn __bc = (System.Web.UI.WebControls.BoundColumn) this.dgData.Columns[i];
				__qitem.setItemID(0);
				__qitem.setItemName(__bc.DataField);
				__qitem.setLabel(__bc.HeaderText);
				System.Type __fieldType = dtSource.Columns[__bc.DataField.ToString()].DataType; 
				// Int16, Int32, Int64, Double and Decimal columns get type code 2; every other
				// type gets 12.
				switch(__fieldType.ToString())
				{
					case "System.Int16":
						__qitem.setDataType(2);
						break;
					case "System.Int32":
						__qitem.setDataType(2);
						break;
					case "System.Int64":
						__qitem.setDataType(2);
						break;
					case "System.Double":
						__qitem.setDataType(2);
						break;
					case "System.Decimal":
						__qitem.setDataType(2);
						break;
					default:
						__qitem.setDataType(12);
						break;
				}
				__qitem.setDisplayWidth(__displayWidth[i]);
				__qitem.setDisplayMask("");
				// A column bound to GPICKLIST is carried in the report but hidden.
				if (__bc.DataField.Equals("GPICKLIST")) {
				   __qitem.setVisible(false);
				} else {
				   __qitem.setVisible(true);
				}
				__dataItems.Add(__qitem);
			}
			__queryDef.setDataItems(__dataItems);
			__queryDef.setResultSets(__dataSources);
			//处理数据集
			BelbedorReport.QueryModule __qm = new BelbedorReport.QueryModule();
			// dataToArray returns the definition that replaces __queryDef, so the format settings
			// below are applied to the returned object.
			__queryDef = __qm.dataToArray(__queryDef);
			
			//设置报表格式信息
			__queryDef.setQueryName("不及格学生名单");
			__queryDef.setQueryType(1);
			__queryDef.setPrintPara("1,45,true");
			__queryDef.setHeaderLeftText("学生类别:"+this.drpxslb.SelectedItem.Text);
			__queryDef.setHeaderCenterText("年级:"+this.drpnj.SelectedValue);
			__queryDef.setFooterLeftText("");
			__queryDef.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			__queryDef.setFooterRightText("");
			__queryDef.setColNumber(0);
			__queryDef.setPageSize(0);
			__queryDef.setBeginText("");
			__queryDef.setEndText("");
			__queryDef.setReportType(0);
			__queryDef.setGroupItems("");
			__queryDef.setRowItems("");
			__queryDef.setColItems("");
			__queryDef.setTempUrl("");
			__queryDef.setTitle("不及格学生名单");
		
			//报表输出
			this.Session["wjxstjReport"] = __queryDef;
			// The opened page is given the same key, wjxstjReport, as reportID; the other report
			// page also uses this key, so the last report built in the session is the one printed.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+Belbedor.Common.PageBase.UrlBase+"/BelbedorReport/doPrint.aspx?reportID=wjxstjReport')</script>");
		}

		/// <summary>
		/// BindData runs first so the grid matches the current filters. The export then queries the
		/// procedure again with the same values as BindData: blank school and course become '%',
		/// and the Boolean choice is passed as '1' or '0'.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			//绑定数据
			this.BindData();

			// Writes a dBase IV file named bjgxsmd into its own new folder under ../out, so
			// exports do not share a file.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet dbFileMapDataSet = new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"bjgxsmd",LogicLayer.DbFileMapDataSet.TableType.dBaseIV);
			// This overload takes the procedure's values by position, in the same order and with
			// the same '%' and '1'/'0' rules as BindData.
			System.Data.DataSet dsData = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),"P_cj_bjgxsmx",drpxslb.SelectedValue,drpnj.SelectedValue,(drpyx.SelectedValue!=""?drpyx.SelectedValue:"%"),(drpkc.SelectedValue!=""?drpkc.SelectedValue:"%"),(chkbk.Checked?"1":"0"));
			string sPath = "";
			// Convert reports success as a bool; only on success is the DBF file's URL opened in a
			// new window.
			if(dbFileMapDataSet.Convert(dsData))
			{
				sPath = UrlBase + "/out/" + exportDir + "/bjgxsmd.DBF";
				Response.Write("<script language=javascript>window.open('" + sPath + "')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the course list so it shows only courses that are failed under the new
			// filter.
			BindKc();
		}

		private void drpxslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindKc();
		}

		private void drpnj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindKc();
		}

		private void chkbk_CheckedChanged(object sender, System.EventArgs e)
		{
			// Changing the resit flag rebinds at once without the category and year check that
			// Query makes.
			BindData();
		}
	}
}
