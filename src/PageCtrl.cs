/*
 * Static helpers shared by the web pages. They push alert scripts, set list and checkbox state,
 * and switch a form's controls into read-only view or Enter-to-Tab editing. They also bind grids,
 * lists and paging to query results, export a grid's columns to CSV or DBF files in a new
 * temporary folder, and pivot grouped counts into a totals table. Paging and sort state live in
 * Session under keys the caller names: SortCommand and PageChanged write them and BindGrid reads
 * them on the next bind, so a page's sort and page events must call those before rebinding.
 */
namespace Gmis
{
	using System;
	using System.Web ; 
	using System.Web.UI ; 
	using System.Web.UI.WebControls ; 
	using System.Web.UI.HtmlControls ; 
	using System.Data ; 
	using System.Text ; 
	using Nsoft.Common ; 
	using GmisData ; 
	using Wuqi.Webdiyer ;
    using System.Data.SqlClient ;


	/// <summary>
	/// Every member is static; the export methods build their download links from UrlBase, which
	/// comes from PageBaseWebControl.
	/// </summary>
	public class PageCtrl : PageBaseWebControl   
	{
		public PageCtrl()
		{
		}

		#region **********弹出提示窗口函数***********
		public static void ShowMessage(System.Web.UI.Page page, string msg) 
		{
			// The script is registered under the fixed key "1", and RegisterStartupScript ignores
			// a second script with the same key, so only the first ShowMessage call in a request
			// shows its alert; the text goes through ts.StringToAlert before it is placed inside
			// the quoted alert argument.
			page.RegisterStartupScript ("1", "<script language=javascript>alert('"+ts.StringToAlert(msg)+"')</script>");
		}

        /// <summary>
        /// 弹出信息
        /// </summary>
        /// <param name="page">Page对象</param>
        /// <param name="msg">要弹出的信息</param>
		public static void ShowMessage1(System.Web.UI.Page page, string msg) 
		{
			// Unlike ShowMessage, this writes straight into the response, so the script lands
			// wherever output stands at call time (ahead of the page markup when called during
			// Load), and msg is inserted as is, so it must not contain a single quote or a line
			// break.
			string js;
			js = "<script language=javascript>";
			js += "alert('";
            js += msg;
			js += "');";
			js += "</script>";
			page.Response.Write (js);			
		}

		#endregion 
		
		#region *********设置下拉菜单默认值函数*******
		public static void SetDrpValue (System.Web.UI.WebControls.DropDownList drp, string value1) 
		{
			// Clearing the selection first means the list ends with nothing selected when no
			// item's Value equals value1; the comparison is exact and case-sensitive, and setting
			// nIndex to Count ends the loop at the first match.
			drp.SelectedIndex=-1;
			for (int nIndex=0; nIndex<drp.Items.Count; nIndex++) 
			{ 
				if (drp.Items[nIndex].Value==value1) 
				{ 
					drp.Items[nIndex].Selected=true;
					nIndex=drp.Items.Count;
				} 
			}
		}
		#endregion

		public static void SetCheckBox(System.Web.UI.WebControls.CheckBox chk,System.Web.UI.WebControls.CheckBox chk1,string sValue)
		{
		   // The two boxes act as a yes/no pair: only the exact string "1" checks chk, and any
		   // other value, including null or "0", checks chk1.
		   if(sValue=="1")
		   {
			   chk.Checked=true;
			   chk1.Checked=false;
		   }
		   else
		   {
			   chk.Checked=false; 
			   chk1.Checked=true;
		   }
		
		}

		public  static void ClearDrpSelect(System.Web.UI.WebControls.DropDownList drp)
		{
			 // Unselects the first selected item it meets and then leaves the loop by moving
			 // nIndex past the end.
			 for (int nIndex=0; nIndex<drp.Items.Count; nIndex++) 
			{ 
				if (drp.Items[nIndex].Selected) 
				{ 
					drp.Items[nIndex].Selected=false;
					nIndex=drp.Items.Count;
				} 
			}
		}

        #region *****增加回车转换Tab焦点功能********
        /// <summary>
        /// Only the direct children of the control with ID "Form1" are visited, so the page must
        /// have such a control, and controls nested inside panels or tables are left alone. With
        /// action "view", each listed control type is made read-only, disabled or hidden; with any
        /// other action, single-line text boxes and drop-down lists get an onkeydown handler that
        /// turns Enter into Tab.
        /// </summary>
        public static void EnterCtrl(System.Web.UI.Page page, string action)
        {
            //------------------获取动态窗体内控件，并进行设置--------------------------

            foreach (Control crtlObj in page.FindControl("Form1").Controls)
            {
                //判断控件类型
                string strClassType = crtlObj.GetType().ToString();

                // Matching is on the exact runtime type name, so subclasses of these controls fall
                // through unchanged.
                switch (strClassType)
                {
                    case "Infragistics.WebUI.WebDataInput.WebDateTimeEdit"://日期控件  
                        if (action == "view")
                        {//设置为只读状态
                            Infragistics.WebUI.WebDataInput.WebDateTimeEdit crtl = (Infragistics.WebUI.WebDataInput.WebDateTimeEdit)crtlObj;
                            // Clearing Attributes also drops any client handlers added earlier,
                            // such as the Enter-to-Tab handler from an earlier call.
                            crtl.Attributes.Clear();
                            crtl.CssClass = "edline";
                            crtl.ReadOnly = true;
                        }
                        break;
                    case "System.Web.UI.WebControls.TextBox"://文本框
                        if (action == "view")
                        {
                            System.Web.UI.WebControls.TextBox txtBox = (System.Web.UI.WebControls.TextBox)crtlObj;
                            txtBox.Attributes.Clear();
                            txtBox.ReadOnly = true;
                        }
                        else
                        {
                            System.Web.UI.WebControls.TextBox txtBox = (System.Web.UI.WebControls.TextBox)crtlObj;
                            // Multi-line boxes keep Enter so users can type line breaks; rewriting
                            // event.keyCode to 9 works only in browsers that let the script assign
                            // keyCode.
                            if (txtBox.TextMode != TextBoxMode.MultiLine)
                                txtBox.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                        }
                        break;
                    case "System.Web.UI.WebControls.CheckBox"://复选框
                        if (action == "view")
                        {
                            System.Web.UI.WebControls.CheckBox crtl = (System.Web.UI.WebControls.CheckBox)crtlObj;
                            crtl.Attributes.Clear();
                            crtl.Enabled = false;
                        }
                        break;
                    case "System.Web.UI.WebControls.DropDownList"://下拉框
                        if (action == "view")
                        {
                            System.Web.UI.WebControls.DropDownList crtl = (System.Web.UI.WebControls.DropDownList)crtlObj;
                            crtl.Enabled = false;
                        }
                        else
                        {
                            System.Web.UI.WebControls.DropDownList crtl = (System.Web.UI.WebControls.DropDownList)crtlObj;
                            crtl.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                        }
                        break;
                    // Image buttons, file inputs and link buttons are hidden rather than disabled
                    // in view mode, so the read-only form offers none of their actions.
                    case "System.Web.UI.WebControls.ImageButton"://图片
                        if (action == "view")
                        {
                            System.Web.UI.WebControls.ImageButton crtl = (System.Web.UI.WebControls.ImageButton)crtlObj;
                            crtl.Visible = false;
                        }
                        break;
                    case "System.Web.UI.WebControls.DataGrid"://列表
                        if (action == "view")
                        {
                            System.Web.UI.WebControls.DataGrid crtl = (System.Web.UI.WebControls.DataGrid)crtlObj;
                            // The grid needs at least two columns here, because the last two are
                            // hidden by index.
                            crtl.ShowFooter = false;
                            crtl.Columns[crtl.Columns.Count - 1].Visible = false;
                            crtl.Columns[crtl.Columns.Count - 2].Visible = false;

                        }
                        break;
                    case "System.Web.UI.HtmlControls.HtmlInputFile"://上传文件没有了
                        if (action == "view")
                        {
                            System.Web.UI.HtmlControls.HtmlInputFile crtl = (System.Web.UI.HtmlControls.HtmlInputFile)crtlObj;
                            crtl.Visible = false;

                        }
                        break;
                    case "System.Web.UI.WebControls.LinkButton"://超链接链
                        if (action == "view")
                        {
                            System.Web.UI.WebControls.LinkButton crtl = (System.Web.UI.WebControls.LinkButton)crtlObj;
                            crtl.Visible = false;

                        }
                        break;
                    case "System.Web.UI.WebControls.RadioButtonList"://单选按钮
                        if (action == "view")
                        {
                            System.Web.UI.WebControls.RadioButtonList crtl = (System.Web.UI.WebControls.RadioButtonList)crtlObj;
                            crtl.Enabled = false;
                        }
                        break;
                    // A disabled validator neither runs on the client nor counts against
                    // Page.IsValid, so read-only fields cannot block a postback.
                    case "System.Web.UI.WebControls.RequiredFieldValidator"://校验控件
                        if (action == "view")
                        {
                            System.Web.UI.WebControls.RequiredFieldValidator crtl = (System.Web.UI.WebControls.RequiredFieldValidator)crtlObj;
                            crtl.Enabled = false;
                        }
                        break;
                }
            }
        }
        #endregion 

        #region ***********记录导出函数*************
        /// <summary>
        /// Writes grid columns iFromCol through iToCol inclusive, a header line and then one line
        /// per item, to a .csv file in a new GUID-named folder under /Gmis/zs/uploadfiles/temp/. It
        /// returns a script string that opens exportfile.aspx for that file, and the caller must
        /// emit that string for the download to start.
        /// </summary>
        public static string ExportDvToCsvFile(System.Web.UI.Page page, DataGrid dgdData,int iFromCol,int iToCol,string sFileName)
        {
            System.IO.StreamWriter objStreamWriter;
            string strVirtualPath;
            string strPhisicalPath, strValue,strlineValue;
            // Paging is turned off during the export so that Items holds every row and not only
            // the current page; b keeps the old setting so it can be restored and the grid rebound
            // at the end.
            bool b=dgdData.AllowPaging;
            int iRow,iCol;
			if(dgdData.AllowPaging)
			{
                dgdData.AllowPaging=false;
				dgdData.DataBind();
			}
			//导出的文件
            strVirtualPath = "/Gmis/zs/uploadfiles/temp/" + Guid.NewGuid().ToString("N") + "/";
            string strFileDirPath = page.Server.MapPath(strVirtualPath);
            if (!System.IO.Directory.Exists(page.Server.MapPath(strVirtualPath)))
                System.IO.Directory.CreateDirectory(page.Server.MapPath(strVirtualPath));
          
            strVirtualPath = strVirtualPath + sFileName + ".csv";
            //文件物理路径
            strPhisicalPath = page.Server.MapPath(strVirtualPath);
			// Encoding.Default is the server's ANSI code page, so Chinese headers and cells are
			// written in that code page rather than in UTF-8.
			objStreamWriter = new System.IO.StreamWriter (strPhisicalPath, false, System.Text.Encoding.Default);
            //获取标头赋值
            strlineValue = "";
            for (iCol= iFromCol;iCol<=iToCol;iCol++) 
            {
                strlineValue = strlineValue + dgdData.Columns[iCol].HeaderText + ",";                
            }
            // Drops the trailing comma: headers A, B and C build "A,B,C," and are written as
            // "A,B,C"; iFromCol must not exceed iToCol, or the line stays empty and Substring(0,
            // -1) throws.
            strlineValue=strlineValue.Substring(0,strlineValue.Length -1);
            objStreamWriter.WriteLine(strlineValue);
            //获取记录赋值
			for (iRow=0;iRow < dgdData.Items.Count;iRow++)
			{
				 strlineValue="";
                    for (iCol=iFromCol;iCol<=iToCol;iCol++)
                    {
                        // The grid renders an empty bound cell as "&nbsp;", so such a cell is
                        // written as a blank field; commas inside other cells become spaces so
                        // they cannot split the column.
                        if (dgdData.Items[iRow].Cells[iCol].Text != "&nbsp;")
                            strlineValue = strlineValue + ts.StringToAlert(dgdData.Items[iRow].Cells[iCol].Text.Replace(",", " ")) + ",";
                        else
                            strlineValue += " ,";
                    }
				strlineValue=strlineValue.Substring(0,strlineValue.Length -1);
				objStreamWriter.WriteLine(strlineValue);
			}
			//释放文件
			objStreamWriter.Close();
			//赋值给文件
            strValue = UrlBase + "/exportfile.aspx?url=" + strVirtualPath + "&filename=" + sFileName + ".csv";
            // window.open shows the download in a new window once the caller writes this script
            // into the page.
            strValue = "<script language=javascript>window.open('" + strValue + "')</script>";
			if (b)
			{
                dgdData.AllowPaging=true ;
				dgdData.DataBind();
			}
			return strValue;
		}

        #region *************导出到dbf文件*************
        /// <summary>
        /// Uses the same column range and paging handling as the CSV export, but builds a dBASE
        /// table through ODBC: it creates a table named sFileName with one varchar field per grid
        /// column in a new GUID folder, then inserts each row with positional parameters.
        /// </summary>
        public static string ExportDvToDbfFile(System.Web.UI.Page page, DataGrid dgdData, int iFromCol, int iToCol, string sFileName)
        {
            System.IO.StreamWriter objStreamWriter;
            string strVirtualPath;
            string strPhisicalPath, strValue, strlineValue, strsql, strField = "";
            int iRow, iCol, ifieldwidth;

            bool b = dgdData.AllowPaging;
            if (dgdData.AllowPaging)
            {
                dgdData.AllowPaging = false;
                dgdData.DataBind();
            }
            //导出的文件
            strVirtualPath = "/Gmis/zs/uploadfiles/temp/" + Guid.NewGuid().ToString("N") + "/";
            if (!System.IO.Directory.Exists(page.Server.MapPath(strVirtualPath)))
                System.IO.Directory.CreateDirectory(page.Server.MapPath(strVirtualPath));
            // Removes any leftover file of that name before the table is created; File.Delete does
            // nothing when the file is absent.
            System.IO.File.Delete(page.Server.MapPath(strVirtualPath+sFileName+".dbf"));
            strVirtualPath = strVirtualPath+ sFileName + ".dbf";
           
            //文件物理路径
            strPhisicalPath = page.Server.MapPath(strVirtualPath);

            System.Data.Odbc.OdbcConnection cn;
            // The dBASE ODBC driver treats the directory given in Dbq as the database and each
            // .dbf file in it as a table, so the connection points at the folder and the table is
            // named sFileName.
            string db_connect = "Driver={Microsoft dBASE Driver (*.dbf)}; " + "DriverID=277;" + "Dbq=" + strPhisicalPath.Replace(sFileName + ".dbf", "");
            cn = new System.Data.Odbc.OdbcConnection(db_connect);
            cn.Open();

            //获取标头赋值
            strlineValue = "";
            ifieldwidth = 1;
            // Each field's width starts at 1 and becomes twice a cell's text length whenever that
            // length exceeds the current width: cell lengths 3 then 5 give 6 after the first (3 >
            // 1) and stay at 6 for the second (5 is not > 6); an "&nbsp;" cell counts as 6
            // characters.
            for (iCol = iFromCol; iCol <= iToCol; iCol++)
            {
                ifieldwidth = 1;
                for (iRow = 0; iRow < dgdData.Items.Count; iRow++)
                {
                    if (dgdData.Items[iRow].Cells[iCol].Text.Length > ifieldwidth)
                        ifieldwidth = dgdData.Items[iRow].Cells[iCol].Text.Length * 2; 
                }

                // Header texts are used as field names exactly as they are, so each one must be a
                // valid dBASE field name.
                strlineValue = strlineValue  + dgdData.Columns[iCol].HeaderText+ " varchar(" +ifieldwidth.ToString () +"),";
                strField = strField + dgdData.Columns[iCol].HeaderText  + ",";
            
            }
            strlineValue = strlineValue.Substring(0, strlineValue.Length - 1);
            strField = strField.Substring(0, strField.Length - 1);
            strsql = "create table " + sFileName + " ";
            strsql+="(";
            strsql+=strlineValue;
            strsql+=")";
            System.Data.Odbc.OdbcCommand comm1 = new System.Data.Odbc.OdbcCommand(strsql, cn);
            comm1.ExecuteNonQuery();


            for (iRow = 0; iRow < dgdData.Items.Count; iRow++)
            {
                System.Data.Odbc.OdbcCommand comm2 = new System.Data.Odbc.OdbcCommand();
                comm2.Connection = cn;
                strlineValue = " ";
                for (iCol = iFromCol; iCol <= iToCol; iCol++)
                {
                    // ODBC binds parameters by position and ignores the @p names, so each ? takes
                    // the value added in the same order, which matches the field order in
                    // strField.
                    strlineValue += " ?,";
                    if (dgdData.Items[iRow].Cells[iCol].Text != "&nbsp;")
                        comm2.Parameters.AddWithValue("@p" + iCol.ToString(), ts.StringToAlert(dgdData.Items[iRow].Cells[iCol].Text.Replace(",", " ")));
                    else
                        comm2.Parameters.AddWithValue("@p" + iCol.ToString(), "");
                }
                strlineValue = strlineValue.Substring(0, strlineValue.Length - 1);
                strlineValue = "insert into  " + sFileName + "  ( " + strField + " ) values ( " + strlineValue + " )";
                comm2.CommandText = strlineValue;
                comm2.ExecuteNonQuery();
            }
            //释放文件

            cn.Close();
            //赋值给文件
            strValue = UrlBase + "/exportfile.aspx?url=" + strVirtualPath + "&filename=" + sFileName + ".dbf";
            strValue = "<script language=javascript>window.open('" + strValue + "')</script>";
            if (b)
            {
                dgdData.AllowPaging = true;
                dgdData.DataBind();
            }
            return strValue;
        }
        #endregion

        #endregion 

        #region **********------获取选择的列表项ID-----------*******************
        /// <summary>
        /// Each grid item must contain a CheckBox with ID chkSel; the first-cell texts of the
        /// checked rows are joined with commas, so rows 12 and 15 checked give "12,15", and no
        /// checked row gives "".
        /// </summary>
        public static string GetChkID(System.Web.UI.WebControls.DataGrid dgData)
		{
			int i=0;
			string strID="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				System.Web.UI.WebControls.DataGridItem row=dgData.Items[i];
				System.Web.UI.WebControls.CheckBox chkSel=(System.Web.UI.WebControls.CheckBox)row.FindControl("chkSel");
				if(chkSel.Checked)
					strID=strID + row.Cells[0].Text+",";
			}
			if(strID!="")
				strID=strID.Substring(0,strID.Length-1);				
			return strID;
		}        
        #endregion 

        /// <summary>
        /// 获取周序号1-7,显示为星期一到星期天
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static string GetWeekName(int i)
        {
            // Monday-first numbering: 1 is Monday through 7 is Sunday, and any other number gives
            // an empty string.
            switch (i)
            {
                case 1:
                    return "星期一";
                case 2:
                    return "星期二";
                case 3:
                    return "星期三";
                case 4:
                    return "星期四";
                case 5:
                    return "星期五";
                case 6:
                    return "星期六";
                case 7:
                    return "星期日";
                default:
                    return "";
            }
        }

        public static string GetWeekName1(int i)
        {
            // Sunday-first numbering: 1 is Sunday and 2 to 7 are Monday to Saturday, so
            // GetWeekName1(n) equals GetWeekName(n - 1) for n from 2 to 7; other numbers give an
            // empty string.
            switch (i)
            {
                case 2:
                    return "星期一";
                case 3:
                    return "星期二";
                case 4:
                    return "星期三";
                case 5:
                    return "星期四";
                case 6:
                    return "星期五";
                case 7:
                    return "星期六";
                case 1:
                    return "星期日";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 获取学校代码
        /// </summary>
        /// <returns></returns>
        public static string xxdm()
        {
            string sSql = "select xxdm from syspara";
            return ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, sSql), "").ToString();
        }
        /// <summary>
        /// 如果存在返回1，不存在返回0
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static string Existence(string query)
        {
            return ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, query), "").ToString();
        }
        #region **********----绑定下拉菜单---*******
        public static void BindDropDown(DropDownList dropdownlist, string query, string textfield, string valuefield)
        {
            // The empty-valued placeholder is inserted after DataBind because binding replaces the
            // Items collection; calling SetDrpValue with "" selects it again.
            dropdownlist.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, query).Tables[0].DefaultView;
            dropdownlist.DataTextField = textfield;
            dropdownlist.DataValueField = valuefield;
            dropdownlist.DataBind();
            System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("--请选择--", "");
            dropdownlist.Items.Insert(0, li);
        }
        #endregion
        #region **********绑定复选框列表********
        public static void BindCheckBoxList(CheckBoxList CheckBoxList, string query, string textfield, string valuefield)
        {
            // Unlike BindDropDown, no placeholder item is added, so the list holds only the query
            // rows.
            CheckBoxList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, query).Tables[0].DefaultView;
            CheckBoxList.DataTextField = textfield;
            CheckBoxList.DataValueField = valuefield;
            CheckBoxList.DataBind(); 
        }
        #endregion

        #region **********----获取选择的列表项ID-----------*******************
        /// <summary>
        /// Works like the one-argument GetChkID but reads cell j, so GetChkID(grid, 0) gives the
        /// same result.
        /// </summary>
        public static string GetChkID(System.Web.UI.WebControls.DataGrid dgData,int j)
        {
            int i = 0;
            string strID = "";
            for (i = 0; i < dgData.Items.Count; i++)
            {
                System.Web.UI.WebControls.DataGridItem row = dgData.Items[i];
                System.Web.UI.WebControls.CheckBox chkSel = (System.Web.UI.WebControls.CheckBox)row.FindControl("chkSel");
                if (chkSel.Checked)
                    strID = strID + row.Cells[j].Text + ",";
            }
            if (strID != "")
                strID = strID.Substring(0, strID.Length - 1);
            return strID;
        }
        #endregion

        #region **********----获取选择的列表项ID-----终端机显示字符串带单引号------*******************
        /// <summary>
        /// Each value is wrapped in single quotes, so checked rows A01 and A02 give "'A01','A02'",
        /// a form that fits inside an SQL IN (...) list.
        /// </summary>
        public static string GetChkIDnew(System.Web.UI.WebControls.DataGrid dgData, int j)
        {
            int i = 0;
            string strID = "";
            for (i = 0; i < dgData.Items.Count; i++)
            {
                System.Web.UI.WebControls.DataGridItem row = dgData.Items[i];
                System.Web.UI.WebControls.CheckBox chkSel = (System.Web.UI.WebControls.CheckBox)row.FindControl("chkSel");
                if (chkSel.Checked)
                    strID = strID + "'" + row.Cells[j].Text + "',";
            }
            if (strID != "")
                strID = strID.Substring(0, strID.Length - 1);
            return strID;
        }
        #endregion

        #region **********---数据信息处理函数*********
        /// <summary>
        /// Loads the whole result set and lets the grid page it in memory, with the page number and
        /// sort expression read from Session under the caller's keys pageindex and sort. The pager
        /// shows 14 rows a page and counts pages from 1, while the grid's CurrentPageIndex counts
        /// from 0, hence the minus one when the grid's index is set.
        /// </summary>
        public static void BindGrid(System.Web.UI.Page page, DataGrid dgData, Wuqi.Webdiyer.AspNetPager pager,System.Web.UI.WebControls.Label Label, string query, string pageindex, string sort)
        {
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, query).Tables[0].DefaultView;
            Label.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录！)";
            pager.PageSize = 14;
            pager.RecordCount = dv.Count;
            pager.CurrentPageIndex = System.Int32.Parse(ts.IsNull(page.Session[pageindex], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText = pager.CustomInfoText + " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText = pager.CustomInfoText + " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText = pager.CustomInfoText + " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录"; 
            //绑定操作
            dgData.CurrentPageIndex = System.Int32.Parse(ts.IsNull(page.Session[pageindex], "1").ToString()) - 1;
            // Takes a sort string such as "name" or "name desc", as built by SortCommand.
            dv.Sort = ts.IsNull(page.Session[sort], "").ToString();
            dgData.DataSource = dv;
            // If the stored page is past the end (for example, page 5 saved while a new query
            // yields only 3 pages), DataBind throws and the grid is rebound at index PageCount -
            // 1.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }       
       
        /// <summary>
        /// Highlights data rows on hover; header, footer and pager rows have ItemIndex -1 and are
        /// skipped. In any row that contains a control with ID LinkButton, that control gets a
        /// confirm prompt, and a false answer cancels its postback.
        /// </summary>
        public static void ItemCreated(System.Web.UI.WebControls.DataGridItemEventArgs e,string LinkButton)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            System.Web.UI.WebControls.LinkButton ib_del = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl(LinkButton);
            if (ib_del != null)
                ib_del.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }
        public static void ItemCreated(System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        /// <summary>
        /// Clicking the same column twice toggles direction: stored "" then "name" gives "name",
        /// and stored "name" gives "name desc"; with "name desc" stored, the texts differ, so the
        /// next click returns to ascending "name".
        /// </summary>
        public static void SortCommand(System.Web.UI.Page page, string sort, string sortexpressoin)
        {

            if (ts.IsNull(page.Session[sort], "").ToString() == sortexpressoin)
                page.Session[sort] = sortexpressoin + " desc";
            else
                page.Session[sort] = sortexpressoin;
        }
        /// <summary>
        /// Stores the page number for BindGrid to read; it should be the pager's 1-based index,
        /// because BindGrid subtracts one for the grid.
        /// </summary>
        public static void PageChanged(System.Web.UI.Page page, string pageindex, int newpageindex)
        {
            page.Session[pageindex] = newpageindex;
        }
        /// <summary>
        /// 执行查询语句。
        /// </summary>
        /// <param name="query">要执行的查询语句。</param>
        public static void ExecuteNonQuery(string query)
        {
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, query);
        }

        public static string ExecuteScalar(string query)
        {
            return ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, query), "").ToString();
        }
        #endregion

        #region **********---导出DBF函数*********  
        /// <summary>
        /// Writes the query result as tablename.dbf through LogicLayer.DbFileMapDataSet in a new
        /// GUID folder under ../out/, mapped relative to the current page. When Convert reports
        /// success, a window.open script for the file is written to the response; otherwise an
        /// alert is registered. The link is built from UrlBase + "/out/", not from the
        /// page-relative path.
        /// </summary>
        public static void DbFileMapDataSet(System.Web.UI.Page page, string query,string tablename)
        {
           
            string exportDir = Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(page.Server.MapPath("../out/" + exportDir + "/"));
            LogicLayer.DbFileMapDataSet component = new LogicLayer.DbFileMapDataSet(page.Server.MapPath("../out/" + exportDir + "/"), tablename, LogicLayer.DbFileMapDataSet.TableType.Dbf);
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, query);

            string downFileName = "";
            if (component.Convert(ds))
            {
                downFileName = UrlBase + "/out/" + exportDir + "/" + tablename + ".dbf";
                page.Response.Write("<script language=javascript>window.open('" + downFileName + "')</script>");
            }
            else
            {
                ShowMessage(page,"导出失败，请联系管理员!");
            }        

        }
        #endregion
    
        #region **********分组统计行列转换*********
        /// <summary>
        /// 把(分组列,type,dscount)的统计结果转成每组一行、每个type一列的表,
        /// 最后加“合计”行(各列总数)和“百分比”行(各列占总数的百分比)。
        /// group为空时结果只有type列。
        /// </summary>
        public static DataTable GetNewDsSum(string group, DataTable dt)
        {
            // dt must have "type" and "dscount" columns, with integer counts in dscount, and when
            // group is non-empty column 0 holds the group key. Rows (A,x,2), (A,y,3), (B,x,5) give
            // A: x=2, y=3 and B: x=5, y=0, then a total row x=7, y=3 and a percentage row 70.00%,
            // 30.00% of the grand total 10.
            int iFirst = group != "" ? 1 : 0;
            DataTable ndt = new DataTable();
            if (iFirst == 1) ndt.Columns.Add(dt.Columns[0].ColumnName);
            System.Collections.Hashtable rows = new System.Collections.Hashtable();
            foreach (DataRow dr in dt.Rows)
            {
                string type = dr["type"].ToString(), key = iFirst == 1 ? dr[0].ToString() : "";
                // A type column is added when its value first appears, so column order follows the
                // input row order; the Hashtable keeps one output row per group key.
                if (!ndt.Columns.Contains(type)) ndt.Columns.Add(type);
                DataRow nr = (DataRow)rows[key];
                if (nr == null)
                {
                    nr = ndt.NewRow();
                    if (iFirst == 1) nr[0] = key;
                    ndt.Rows.Add(nr);
                    rows[key] = nr;
                }
                // Adds to the cell instead of assigning it, so repeated (group, type) rows
                // accumulate.
                nr[type] = int.Parse(ts.IsNull(nr[type], "0").ToString()) + Convert.ToInt32(dr["dscount"]);
            }
            DataRow sum = ndt.NewRow(), pct = ndt.NewRow();
            int total = 0;
            for (int i = iFirst; i < ndt.Columns.Count; i++)
            {
                int n = 0;
                foreach (DataRow dr in ndt.Rows)
                {
                    // Empty cells are set to "0" in place, so a group that lacks a type shows 0
                    // rather than a blank.
                    if (dr[i] == DBNull.Value) dr[i] = "0";
                    n += int.Parse(dr[i].ToString());
                }
                sum[i] = n.ToString();
                total += n;
            }
            for (int i = iFirst; i < ndt.Columns.Count; i++)
                pct[i] = (total == 0 ? 0 : int.Parse(sum[i].ToString()) * 100.0 / total).ToString("0.00") + "%";
            // Without a group column there is no label cell, so the totals row and the percentage
            // row are told apart only by position.
            if (iFirst == 1)
            {
                sum[0] = "合计";
                pct[0] = "百分比";
            }
            ndt.Rows.Add(sum);
            ndt.Rows.Add(pct);
            return ndt;
        }
        #endregion
}
}
