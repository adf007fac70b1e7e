/*
 * Code-behind for a page that lists student loan rows from dk_xsxx whose tjbj is '2', '3' or '4',
 * filtered by grade, by the SearchYx1 selection and by loan type. It lets the user set or clear
 * the loan type of ticked rows and mark them as passed or failed. The grid query and the three
 * exports apply the same three filters. Each of the four grid actions ends with BindData, so the
 * grid and the pass/fail count reflect the change. Paging and sort order are kept in session keys
 * so they survive postbacks. Importing is two steps: Button1 loads an uploaded file into the
 * dkgx_tmp staging table, and UpdateDataButton later copies the staged rows onto dk_xsxx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Gmis;

namespace Gmis.StudentLoan
{
	public class LoanAuditPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList GradeList;
		protected System.Web.UI.WebControls.DropDownList LoanTypeList;
		protected System.Web.UI.WebControls.Label CountLabel;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.LinkButton cmddel;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton cmddel1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button UpdateDataButton;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		/// <summary>
		/// Its yxValue is read as the department filter by BindData and by all three exports.
		/// </summary>
		protected SearchYx SearchYx1;

		/// <summary>
		/// Both fields are set by UploadFile and read by DataImp within the same upload request.
		/// Page instances do not persist between requests, so these fields are empty on any later
		/// postback.
		/// </summary>
		protected string sFileName, sUploadPath;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// The lists are bound only on the first request. On postbacks they keep the user's
				// selections, which the filters and actions read.
				BindDrop();
			}
		}
		private void BindDrop()
		{
			// Grades come from the distinct nj values in xj, newest first.
			this.GradeList.DataSource = GmisData.SqlData.ExecuteDataset
				(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc").Tables[0];
			this.GradeList.DataTextField="nj";
			this.GradeList.DataValueField="nj";
			this.GradeList.DataBind();
			// The leading "all" item has an empty value, and the filter checks in BindData and the
			// exports skip empty values, so choosing it applies no grade filter.
			this.GradeList.Items.Insert(0,new ListItem("-全部-",""));  

			this.SearchYx1.BindDrop(true);

			// Loan types show kncd as text and store kncdm as the value. cmdAdd writes that value
			// into dk_xsxx.kncd.
			this.LoanTypeList.DataSource = GmisData.SqlData.ExecuteDataset
				(GmisData.DbConfig.GetSetting(),CommandType.Text,
				"select kncdm,kncd from dm_kncd").Tables[0];
			this.LoanTypeList.DataTextField="kncd";
			this.LoanTypeList.DataValueField="kncdm";
			this.LoanTypeList.DataBind();
			this.LoanTypeList.Items.Insert(0,new ListItem("-全部-",""));  
		}

		/// <summary>
		/// Returns an empty string for null. Otherwise it doubles every single quote so the value
		/// can sit inside a quoted SQL literal; for example, O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Builds the grid query, restores the page and sort kept in session, binds the grid and
		/// refreshes the count label. Every action that changes data calls it again afterwards.
		/// </summary>
		private void BindData()
		{
			string sql="";
			sql+= "select a.xh,b.xm,cast(year(rxrq) as varchar(4)) nj,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),";
			sql+= "zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
            sql += "xl=(select case when b.xslb in (select xslbm from dm_xslb where xslb like '%硕士%') then '硕士研究生' " +
                "when b.xslb in (select xslbm from dm_xslb where xslb like '%博士%') then '博士研究生' end),";
			// The sftg column turns the status code into a label: '2' is not reviewed, '3' is
			// failed and '4' is passed. GetNum counts rows by these labels.
			sql+= "c.kncd,sftg=(select case when a.tjbj='2' then '未审核' when a.tjbj='3' then '不通过' when a.tjbj='4' then '通过' end)";
			sql+= " from dk_xsxx a join xj b on a.xh=b.xh left join dm_kncd c on a.kncd=c.kncdm where a.tjbj in ('2','3','4') ";
            
			// Each non-empty filter adds one AND condition on the values quoted through SqlText.
			if (this.SearchYx1.yxValue!="")
				sql+=" and b.yxsh='"+SqlText(this.SearchYx1.yxValue)+"'";
			if (this.GradeList.SelectedValue!="")
				sql+=" and b.nj='"+SqlText(this.GradeList.SelectedValue)+"'";
			if (this.LoanTypeList.SelectedValue!="")
				sql+=" and a.kncd='"+SqlText(this.LoanTypeList.SelectedValue)+"'";

			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;

			// The page index and sort expression come from the session keys that
			// dgData_PageIndexChanged and dgData_SortCommand write.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["zxdk_yxsh"],"0").ToString());
			dv.Sort=ts.IsNull(this.Session["zxdk_yxshsort"],"").ToString();  
			dgData.DataSource=dv;

			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If a narrower filter leaves fewer pages than the stored index expects, DataBind
				// throws. The retry moves to the last page. For example, with stored page 5 and
				// only 2 pages left, the grid shows page index 1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			this.Session["lnkexit"]="2";
			this.CountLabel.Text=GetNum();
		}

		/// <summary>
		/// Counts only the items currently in dgData, so with paging it covers the shown page, not
		/// the whole result. Rows whose cell 8 text matches neither label count toward neither
		/// total.
		/// </summary>
		private string GetNum()
		{
			int num=0;
			int num2=0;
			string s="";
			foreach(DataGridItem dgi in dgData.Items)
			{
				
				if(dgi.Cells[8].Text.Trim()=="通过")
				{
					num++;
				}
				if(dgi.Cells[8].Text.Trim()=="不通过")
				{
					num2++;
				}
			}
			s="当前审核通过人数："+num+"人,未通过人数："+num2+"人";
			return s;
		}

		/// <summary>
		/// Joins the cell 1 text of every ticked row with commas and drops the trailing comma. For
		/// example, two ticked rows holding A1 and B2 give "A1,B2", and no ticked rows give "".
		/// Every grid item must contain a checkbox named chkSel, or the cast or the Checked read
		/// fails.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string s="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem dgi=dgData.Items[i];
				CheckBox cb=(CheckBox)dgi.FindControl("chkSel");
				if(cb.Checked)
				{	
					s+=dgi.Cells[1].Text+",";
				}
			}
			if(s!="")
				s=s.Substring(0,s.Length-1);
			return s;
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so all handlers, including Page_Load,
			// are attached before the page raises Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{  
			this.cmddel.Click += new System.EventHandler(this.cmddel_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmddel1.Click += new System.EventHandler(this.cmddel1_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.UpdateDataButton.Click += new System.EventHandler(this.UpdateDataButton_Click);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion

		#region 事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				// 鼠标经过事, 背景色改变
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored before rebinding because BindData reads the page index from
			// the session, not from the event.
			this.Session["zxdk_yxsh"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the column that is already sorted ascending switches it to " desc". The
			// next click finds "x desc", which does not equal "x", so the sort goes back to
			// ascending.
			if (ts.IsNull(this.Session["zxdk_yxshsort"],"").ToString()==e.SortExpression)
				this.Session["zxdk_yxshsort"]=e.SortExpression +" desc";
			else
				this.Session["zxdk_yxshsort"]=e.SortExpression;
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string ids="";
			ids=this.GetChkID();
			// Splitting an empty string gives one empty element. The ids=="" check below stops the
			// loop from running on it.
			string[] sArr=ids.Split(',');
			if(ids=="")
				PageCtrl.ShowMessage(this,"请选择学生！");
			else if(this.LoanTypeList.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择要设置的类型！");
			else
			{
				// One UPDATE runs per student through separate ExecuteNonQuery calls with no
				// shared transaction. A failure partway through leaves the earlier rows already
				// changed.
				for(int i=0;i<sArr.Length;i++)
				{
					string sql="";
					sql=sql+"update dk_xsxx set kncd='"+SqlText(this.LoanTypeList.SelectedValue)+"' where xh='"+SqlText(sArr[i].ToString())+"'";
					GmisData.SqlData.ExecuteNonQuery
						(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
				}
				PageCtrl.ShowMessage(this,"保存设置成功！");
				BindData();
			}
		}
		private void cmddel_Click(object sender, System.EventArgs e)
		{
			string ids="";
			ids=this.GetChkID();
			string[] sArr=ids.Split(',');
			if(ids=="")
				PageCtrl.ShowMessage(this,"请选择学生！");
			else
			{
				for(int i=0;i<sArr.Length;i++)
				{
					string sql="";
					// Setting kncd to null removes the loan type, so the row drops out of any grid
					// or export filtered by type.
					sql=sql+"update dk_xsxx set kncd=null where xh='"+SqlText(sArr[i].ToString())+"'";
					GmisData.SqlData.ExecuteNonQuery
						(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
				}
				PageCtrl.ShowMessage(this,"保存设置成功！");
				BindData();
			}
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string ids="";
			ids=this.GetChkID();
			string[] sArr=ids.Split(',');
			if(ids=="")
				PageCtrl.ShowMessage(this,"请选择学生！");
			else
			{
				for(int i=0;i<sArr.Length;i++)
				{
					string sql="";
					// Status '4' is the value BindData shows as passed and the only status the
					// three exports select. tgsj is stamped with the database server's current
					// time.
					sql=sql+"update dk_xsxx set tjbj='4',tgsj=getdate() where xh='"+SqlText(sArr[i].ToString())+"'";
					GmisData.SqlData.ExecuteNonQuery
						(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
				}
				PageCtrl.ShowMessage(this,"保存设置成功！");
				BindData();
			}
		}
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds the grid with the current filter selections and the stored page and sort.
			BindData();
		}

		private void cmddel1_Click(object sender, System.EventArgs e)
		{
			string ids="";
			ids=this.GetChkID();
			string[] sArr=ids.Split(',');
			if(ids=="")
				PageCtrl.ShowMessage(this,"请选择学生！");
			else
			{
				for(int i=0;i<sArr.Length;i++)
				{
					string sql="";
					// Status '3' is the value BindData shows as failed. Unlike the pass action, no
					// time is stamped.
					sql=sql+"update dk_xsxx set tjbj='3' where xh='"+SqlText(sArr[i].ToString())+"'";
					GmisData.SqlData.ExecuteNonQuery
						(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
				}
				PageCtrl.ShowMessage(this,"保存设置成功！");
				BindData();
			}
		}
		/// <summary>
		/// Despite the handler name, this writes a dBase file named bankexp.dbf, not a spreadsheet.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			//保存为服务器端文件
			string sql = "";
			sql += "select a.xh xh,xm,sfzh,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			sql += "a.jkqx+'月' jkqx,dkzje+'元' dkzje,dkjey+'元' dkjey,dkjee+'元' dkjee,dkjes+'元' dkjes,year(b.rxrq) rxnf,";
			// The bynf value is the year of rxrq plus v_zy.xz times 12 months. For example, rxrq
			// 2020-09-01 and xz 3 give 36 months, which is 2023-09-01, so bynf is 2023.
			sql+="bynf=(select year(dateadd(month,cast((select xz from v_zy where id=left(b.xsfl,1)+b.zydm) as decimal)*12,b.rxrq))),";
			sql += "jtdz,jtdqm yb,sjhm,b.lxdz ssdz,ssdh";
			// Only rows with status '4' are exported. The same three filters as the grid are then
			// appended.
			sql += " from dk_xsxx a left join xj b on a.xh=b.xh where a.tjbj='4'";
			if (this.SearchYx1.yxValue != "")
				sql += " and b.yxsh='" + SqlText(this.SearchYx1.yxValue) + "'";
			if (this.GradeList.SelectedValue != "")
				sql += " and b.nj='" + SqlText(this.GradeList.SelectedValue) + "'";
			if (this.LoanTypeList.SelectedValue != "")
				sql += " and a.kncd='" + SqlText(this.LoanTypeList.SelectedValue) + "'";

			// Each export writes its file into a new folder of its own under ../out, so exports
			// do not share a file.
			string exportDir = Guid.NewGuid().ToString("N");
			// A GUID in "N" format is 32 hex digits with no hyphens, so it can be used directly as
			// a folder name in both the file path and the URL.
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet dfmp = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "bankexp", DbFileMapDataSet.TableType.Dbase);

			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql);
			string FilePath = "";
			try
			{
				if (dfmp.Convert(ds))
				{
					FilePath = UrlBase + "/out/" + exportDir + "/bankexp.dbf";
					// The script written into the response opens the new file's URL in a separate
					// browser window.
					Response.Write("<script language=javascript>window.open('" + FilePath + "')</script>");
				}
				else
				{
					PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
					return;
				}
			}
			catch
			{
				PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
			}

		}
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// An empty file box posts a zero-length file, which is rejected here before anything
			// is saved.
			if (this.upFile.PostedFile.ContentLength <= 0)
			{
				PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
				return;
			}
			else
			{
				// The extension is taken from the client's file name, stripped of its dot and
				// upper-cased, so "data.xls" and "DATA.XLS" both give XLS.
				string partfilename = System.IO.Path.GetExtension(this.upFile.PostedFile.FileName).TrimStart('.').ToUpper();
				if (partfilename != "DBF" & partfilename != "XLS" & partfilename != "MDB" & partfilename != "XML")
				{
					PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
					return;
				}
				else
				{
					// The file is saved first because DataImp reads it from disk using the
					// sFileName and sUploadPath fields set here.
					sFileName = UploadFile();

					try
					{
						if (DataImp())
						{ }
					}
					catch (Exception err)
					{
						// Failures inside DataImp, including the list of row errors it throws, are
						// shown to the user as this message.
						PageCtrl.ShowMessage(this, "导入失败：" + err.Message);
					}
				}
			}

		}
		private string UploadFile()
		{
			if (this.upFile.PostedFile.ContentLength > 0)
			{
				string FileName = this.upFile.PostedFile.FileName;
				// Some browsers send the full client path, so only the part after the last
				// backslash is kept before Path.GetFileName.
				FileName = FileName.Split('\\')[FileName.Split('\\').Length - 1];
				FileName = System.IO.Path.GetFileName(FileName);
				int MaxLen = this.upFile.PostedFile.ContentLength;
				string vFileType = this.upFile.PostedFile.ContentType;
				string sUploadPath = "./uploadfiles/" + DateTime.Now.ToString("yyyy") + "/";
				// The field keeps the relative path, while the local copy below is mapped to a
				// physical folder. DataImp maps the field again itself.
				this.sUploadPath = sUploadPath;

				if (!System.IO.Directory.Exists(Server.MapPath(sUploadPath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(sUploadPath));
				sUploadPath = Server.MapPath(sUploadPath);
				//文件的保存路径
				this.upFile.PostedFile.SaveAs(sUploadPath + "/" + FileName);
				return FileName;
			}
			else
				return "";
		}
		private bool DataImp()
		{
			string pFileName = sFileName;
			// The type is read from the last three characters of the saved file name, which match
			// the extensions Button1 allows.
			string partfilename = pFileName.Substring(pFileName.Length - 3, 3).ToUpper();
			string pUploadPath = Server.MapPath(sUploadPath);
			string rMsg = "";
			DataSet ds = new DataSet();
			if (partfilename == "MDB")
			{
				// Access files are opened by their full file path. The other types pass the folder
				// and the file name separately.
				DbFileMapDataSet dfmp = new DbFileMapDataSet(pUploadPath + pFileName, pFileName, DbFileMapDataSet.TableType.MSAccess);
				ds = dfmp.Convert();
			}
			if (partfilename == "DBF")
			{
				DbFileMapDataSet dfmp = new DbFileMapDataSet(pUploadPath, pFileName, DbFileMapDataSet.TableType.Dbase);
				ds = dfmp.Convert();
			}
			if (partfilename == "XLS")
			{
				DbFileMapDataSet dfmp = new DbFileMapDataSet(pUploadPath, pFileName, DbFileMapDataSet.TableType.MSExcel);
				ds = dfmp.Convert();
			}
			if (partfilename == "XML")
			{
				DbFileMapDataSet dfmp = new DbFileMapDataSet(pUploadPath, pFileName, DbFileMapDataSet.TableType.XML);
				ds = dfmp.Convert();
			}
			int i = 0;
			string pkey = "";
			SqlConnection con = new SqlConnection(GmisData.DbConfig.GetSetting());
			con.Open();
			// Clearing the staging table and inserting all rows happen in one transaction, so on
			// any failure the earlier staged data is restored.
			SqlTransaction trans = con.BeginTransaction();
			SqlCommand comm = new SqlCommand("", con, trans);
			try
			{

			comm.CommandText = "delete from dkgx_tmp";
			comm.ExecuteNonQuery();
            //遍历数据交换文件,导入临时表中
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				 i = i + 1;
                 string sql = "";
				 pkey = dr[0].ToString();
            
                sql = "";
                // The first ten file columns are mapped by position to xh, xm, htbh, fkjey, fkjee,
                // fkjes, hkstatus, yqhkje, newlxfs and bz. The file must keep that column order.
                sql = sql + " insert into dkgx_tmp(xh,xm,htbh,fkjey,fkjee,fkjes,hkstatus,yqhkje,newlxfs,bz) values('" + SqlText(dr[0].ToString().Trim()) + "','" + SqlText(dr[1].ToString().Trim()) + "',";
                sql = sql + "'" + SqlText(dr[2].ToString().Trim()) + "','" + SqlText(dr[3].ToString().Trim()) + "','" + SqlText(dr[4].ToString().Trim()) + "','" + SqlText(dr[5].ToString().Trim()) + "','" + SqlText(dr[6].ToString().Trim()) + "',";
                sql = sql + "'" + SqlText(dr[7].ToString().Trim()) + "','" + SqlText(dr[8].ToString().Trim()) + "','" + SqlText(dr[9].ToString().Trim()) + "')";

				comm.CommandText=sql;

				try
				{
					comm.ExecuteNonQuery();
				}
				catch (Exception err)
				{
					// Row errors are collected rather than thrown, so one message reports every
					// failing row with its 1-based number and the first column value.
					rMsg = rMsg + ts.StringToAlert(err.Message) + " 错误在第" + i + "行,关键字：" + pkey + "'<br>";
				}
			}
			}
			catch
			{
				trans.Rollback();
				con.Close();
				throw;
			}
			if (rMsg.Length == 0)
			{
				// The import commits only when no row failed. Otherwise it rolls back and throws
				// the collected messages, which Button1 shows.
				trans.Commit();
				con.Close();
				Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
			}
			else
			{
				trans.Rollback();
				con.Close();
				throw new Exception(rMsg);
			}
			return true;
		}

		private void UpdateDataButton_Click(object sender, System.EventArgs e)
		{
			// A single batch updates the matched dk_xsxx rows from staging and then empties
			// dkgx_tmp. Both steps commit or roll back together.
			string sql = "update dk_xsxx set htbh=b.htbh,fkjey=b.fkjey,fkjee=b.fkjee,fkjes=b.fkjes,hkstatus=b.hkstatus,yqhkje=b.yqhkje,";
			// A row is updated only when its xh matches and the xm staged for it equals the name
			// held in xj.
			sql += "newlxfs=b.newlxfs,bz=b.bz from dk_xsxx a,dkgx_tmp b  where a.xh=b.xh and (select xm from xj where xh=a.xh)=b.xm ";
			sql+=" and a.xh in(select xh from dkgx_tmp) delete from dkgx_tmp";
			SqlConnection conn = new SqlConnection(GmisData.DbConfig.GetSetting());
			conn.Open();
			SqlTransaction trans = conn.BeginTransaction();
			SqlCommand comm = new SqlCommand("", conn, trans);
			comm.CommandText=sql;
			try
			{
				// These checks read through separate calls, not through the open transaction.
				// Either check can stop the update before the batch runs.
				DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dkgx_tmp").Tables[0];
				if(dt.Rows.Count==0)
				{
					conn.Close();
					PageCtrl.ShowMessage(this,"请先导入数据！");
					return;
				}
				// Any staged row whose xh is not in dk_xsxx, or whose name differs from xj, blocks
				// the whole update.
				string sql2="select * from dkgx_tmp where xh not in (select xh from dk_xsxx) or xm<>(select xm from xj where xh=dkgx_tmp.xh)";
				DataTable dt1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql2).Tables[0];
				if(dt1.Rows.Count>0)
				{
					conn.Close();
					PageCtrl.ShowMessage(this,"有"+dt1.Rows.Count+"条记录的学号不在申请人中或学号与姓名不符，请核实！");
					return;
				}
				comm.ExecuteNonQuery();
				trans.Commit();
				conn.Close();
				// The count shown is the number of staging rows read before the update, not the
				// number of rows the UPDATE changed.
				PageCtrl.ShowMessage(this,"影响"+dt.Rows.Count+"行，更新数据成功，请核实！");
			}
			catch
			{
				trans.Rollback();
				conn.Close();
				PageCtrl.ShowMessage(this,"更新数据出现问题，请与管理员联系！");
			}
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			//保存为服务器端文件
			string sql = "";
			// This export writes the contract and payment amounts to finexp.dbf, using the same
			// status and filter rules as the other exports.
			sql += "select a.xh xh,xm,sfzh,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			sql += "a.jkqx+'月' jkqx,htbh,fkjey+'元' fkjey,fkjee+'元' fkjee,fkjes+'元' fkjes,year(b.rxrq) rxnf,";
			sql += "jtdz,jtdqm yb,sjhm,b.lxdz ssdz,ssdh";
			sql += " from dk_xsxx a left join xj b on a.xh=b.xh where a.tjbj='4'";
			if (this.SearchYx1.yxValue != "")
				sql += " and b.yxsh='" + SqlText(this.SearchYx1.yxValue) + "'";
			if (this.GradeList.SelectedValue != "")
				sql += " and b.nj='" + SqlText(this.GradeList.SelectedValue) + "'";
			if (this.LoanTypeList.SelectedValue != "")
				sql += " and a.kncd='" + SqlText(this.LoanTypeList.SelectedValue) + "'";

			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet dfmp = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "finexp", DbFileMapDataSet.TableType.Dbase);

			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql);
			string FilePath = "";
			try
			{
				if (dfmp.Convert(ds))
				{
					FilePath = UrlBase + "/out/" + exportDir + "/finexp.dbf";
					Response.Write("<script language=javascript>window.open('" + FilePath + "')</script>");
				}
				else
				{
					PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
					return;
				}
			}
			catch
			{
				PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
			}
		}

		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			//保存为服务器端文件
			string sql = "";
			sql += "select a.xh xh,xm,b.xb,sfzh,mz=(select mz from dm_mz where mzm=b.mzm),yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			sql += "bynf=(select year(dateadd(month,cast((select xz from v_zy where id=left(b.xsfl,1)+b.zydm) as decimal)*12,b.rxrq))),a.jkqx+'月' jkqx,htbh,fkjey+'元' fkjey,fkjee+'元' fkjee,fkjes+'元' fkjes,year(b.rxrq) rxnf,";
			sql += "jtdz jtzz,jtdqm yb,a.fqxm,a.fqgzdw,a.fqlxdh,a.mqxm,a.mqgzdw,a.mqlxdh,a.dkzje,a.dkzje xfdks,c.scbyqx,a.newlxfs,c.dqdw,c.gzdwdz,";
			// Several columns, such as htjbjljg, are constant strings equal to their own column
			// names. dkzje appears under three names: dkzje, xfdks and htzje.
			sql+=" c.gzdwyb,c.gzdwdh,a.htbh,'htjbjljg' htjbjljg,'htfzjgmc' htfzjgmc,'htpzrq' htpzrq,a.dkzje htzje,'htjby' htjby,'htpzhz' htpzhz,c.hkksrq,c.hkjzrq,c.zqly,c.zqsj,";
			sql+=" c.dkfs,c.hkfs,c.hkjzmc,c.hkjzzh ";
			// The left join to dk_hkxx keeps students with no repayment row. Their c columns are
			// null.
			sql += " from dk_xsxx a left join xj b on a.xh=b.xh left join dk_hkxx c  on a.xh=c.xh where a.tjbj='4'";
			if (this.SearchYx1.yxValue != "")
				sql += " and b.yxsh='" + SqlText(this.SearchYx1.yxValue) + "'";
			if (this.GradeList.SelectedValue != "")
				sql += " and b.nj='" + SqlText(this.GradeList.SelectedValue) + "'";
			if (this.LoanTypeList.SelectedValue != "")
				sql += " and a.kncd='" + SqlText(this.LoanTypeList.SelectedValue) + "'";

			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet dfmp = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "sbexp", DbFileMapDataSet.TableType.Dbase);

			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql);
			string FilePath = "";
			try
			{
				if (dfmp.Convert(ds))
				{
					FilePath = UrlBase + "/out/" + exportDir + "/sbexp.dbf";
					Response.Write("<script language=javascript>window.open('" + FilePath + "')</script>");
				}
				else
				{
					PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
					return;
				}
			}
			catch
			{
				PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
			}
		}


		#endregion


       }
}
