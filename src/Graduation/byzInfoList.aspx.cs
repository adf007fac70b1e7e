/*
 * Lists students of one category who have passed the defence check recorded in xj_dblwxxb but have
 * no byzh yet, and gives them consecutive numbers. On first load BindDept fills the year and
 * category lists. The search image runs BindGrid, which filters by department, major and student
 * number, binds the grid and then calls GetMaxByzh to put a proposed starting number into
 * DiplomaNumberBox. Button1 assigns to every listed row in grid order, and the grid's update
 * command assigns to a single row. Both write the box's current value into xj and then advance it
 * with NextNumber, so DiplomaNumberBox is the running counter shared by the assignments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Microsoft.Web.UI.WebControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Graduation
{
	public class byzInfoList : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList StudentCategoryDrop;
		protected System.Web.UI.WebControls.TextBox StartStudentNoBox;
		protected System.Web.UI.WebControls.TextBox EndStudentNoBox;
		/// <summary>
		/// Set to today on first load. It supplies bysj for category "2" and for students with no
		/// row in xw_lwdbxx; other students take bysj from xw_lwdbxx.dbrq.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox GraduationDateBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList YearDrop;
		/// <summary>
		/// Holds the next number to assign. GetMaxByzh fills it after each search, and each
		/// successful assignment advances it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox DiplomaNumberBox;
		protected SearchYxZy SearchYxZy1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists are filled only on the first request. Filling them on postback would add a
			// second set of YearDrop items and reset the user's choices.
			if(!Page.IsPostBack)
			{
				BindDept();	
				GraduationDateBox.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
			}
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside the '...' SQL literals built on this
		/// page. Null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Adds 1 to the trailing digits of a number, keeping its prefix and leading zeros.
		/// </summary>
		private static string NextNumber(string number)
		{
			char[] c = number.Trim().ToCharArray();
			// Throws FormatException on an empty or blank input or when the last character is not
			// a digit. The row-level catch in the callers reports it.
			if (c.Length == 0 || c[c.Length-1] < '0' || c[c.Length-1] > '9')
				throw new FormatException();
			int k = c.Length - 1;
			// Turns the trailing run of 9s into 0s. For example, "AB0199" becomes "AB0100", with k
			// stopping on the '1'.
			while (k >= 0 && c[k] == '9')
			{
				c[k] = '0';
				k--;
			}
			// The loop leaves c[k] as something other than '9', so a digit here can be incremented
			// in place: "AB0100" becomes "AB0200".
			if (k >= 0 && c[k] >= '0' && c[k] <= '8')
			{
				c[k]++;
				return new string(c);
			}
			// The carry ran past the digits, so a 1 is inserted before the zeros. "AB99" becomes
			// "AB100" and "999" becomes "1000", so the result grows one character longer.
			return new string(c, 0, k + 1) + "1" + new string(c, k + 1, c.Length - k - 1);
		}

		private void BindDept()
		{
			DateTime tNow = DateTime.Now; 
			// Offers the ten years before and after the current year. The text carries a 年 suffix
			// and the value is the four-digit year that GetMaxByzh substitutes into the template.
			for (int i=-10;i<=10; i++)
			{
				tNow = DateTime.Now.AddYears(i);
				YearDrop.Items.Add(new ListItem(tNow.ToString("yyyy年"), tNow.ToString("yyyy")));
			}
			YearDrop.SelectedValue=System.DateTime.Now.ToString("yyyy");
		
			//绑定系属单位

			this.SearchYxZy1.BindDrop(false);
		
			//绑定学生类型
			StudentCategoryDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where [by]='1'").Tables[0].DefaultView;
			// The category name is shown and its code xslbm is the value. Only dm_xslb rows with
			// [by]='1' are offered.
			StudentCategoryDrop.DataTextField="xslb";
			StudentCategoryDrop.DataValueField="xslbm";
			StudentCategoryDrop.DataBind();	
		}

		private void BindGrid()
		{
			StringBuilder strSearch = new StringBuilder();
			// Builds the name column as an HTML link that opens the student's record in a new
			// window. &, <, > and " in the name are escaped in SQL, and the doubled quotes inside
			// the literal come out as single quotes.
			strSearch.Append("select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;')+'</a>' xm,a.xb,a.nj, ");
			// An empty or null bysj becomes NULL; otherwise it is converted with style 120.
			strSearch.Append(" a.yxsh,a.zydm,case when isnull(a.bysj,'')<>'' then convert(datetime,a.bysj,120) end bysj ");
			strSearch.Append(" from xj a    ");
            // Keeps only students whose xj_dblwxxb row has bydbtg '1' and status of at least '2'.
            strSearch.Append(" where a.xh=(select xh from xj_dblwxxb where xh=a.xh and isnull(bydbtg,'0')='1' and status>='2') ");
			// Excludes students who already hold a number, so rows assigned earlier drop out on
			// the next search.
			strSearch.Append("   and isnull(a.byzh,'')='' ");
			strSearch.Append(" and xslb='"+SqlText(StudentCategoryDrop.SelectedValue)+"'");
			if (SearchYxZy1.yxValue!="")
				strSearch.Append(" and a.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'");
			if (SearchYxZy1.zyValue!="")
				strSearch.Append(" and a.zydm='"+SqlText(SearchYxZy1.zyValue)+"'");
			
			// A start number alone gives an exact match. Start and end together give an inclusive
			// string range. An end number without a start is ignored.
			if (StartStudentNoBox.Text != "")
				if ( EndStudentNoBox.Text.Trim()=="" )
					strSearch.Append(" and a.xh='" + SqlText(StartStudentNoBox.Text.Trim()) +"'" );
				else
					strSearch.Append(" and a.xh >='" + SqlText(StartStudentNoBox.Text.Trim()) + "' and a.xh<='" + SqlText(EndStudentNoBox.Text.Trim()) + "'");
            // The sort order depends on the xxdm value in syspara: one value sorts by department
            // and major before student number. Rows are assigned in this order.
            if(PageCtrl.ExecuteScalar(" select xxdm from syspara ")=="10058")
                strSearch.Append("  order by a.yxsh,a.zydm,a.xh ");
            else
                strSearch.Append("  order by a.xh ");

		DataTable dt= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSearch.ToString()).Tables[0];
			
			lblNum.Text="(共:"+dt.Rows.Count.ToString()+"人)";			
			dgData.DataSource=dt.DefaultView;
			dgData.DataBind();

			// Runs after every search, so the proposed starting number always reflects the
			// currently selected category and year.
			GetMaxByzh();

		}

		private void GetMaxByzh()
		{
			// Reads the category's number template from dm_xslb. A missing template becomes an
			// empty prefix.
			string xh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select byzh from dm_xslb where xslbm='"+SqlText(StudentCategoryDrop.SelectedValue)+"'"),"").ToString();
			// YYYY must be replaced before YY, or each half of YYYY would be turned into a
			// two-digit year. With year 2024, "ABYY" becomes "AB24" and "ABYYYY" becomes "AB2024".
			// ToUpper also upper-cases the rest of the template.
			xh=xh.ToUpper().Replace("YYYY",YearDrop.SelectedValue);
			xh=xh.ToUpper().Replace("YY",DateTime.Parse(YearDrop.SelectedValue+"-1-1").ToString("yy"));
			
			// The serial fills the number out to 18 characters. For prefix "AB24" the width is 14.
			int iLen =18-xh.Length;
			
			// Takes the largest trailing serial among existing numbers that start with the prefix,
			// or 0 when there are none.
			int i = int.Parse((string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(max(right(byzh,"+iLen.ToString()+")),0) from xj where byzh like '"+ SqlText(xh) +"%'"));
		    i=i+1;
            // Left-pads with zeros to the serial width: serial 7 at width 8 gives 00000007. The
            // pad follows the serial width.
            string j = i.ToString().PadLeft(iLen, '0');
			// Keeps only the rightmost iLen digits, so a serial longer than the width loses its
			// leading digits.
			xh+=j.Substring(j.Length-iLen, iLen);	

			DiplomaNumberBox.Text=xh;
		}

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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
        this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();	
		}
	
		/// <summary>
		/// Assigns numbers to each row in grid order, starting from the value in DiplomaNumberBox.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string id;
			foreach(DataGridItem Myitem in dgData.Items)
			{
				id=dgData.DataKeys[Myitem.ItemIndex].ToString();				
				try
				{
					// If the current number already exists in xj, the whole loop stops. Rows
					// assigned before this point keep their numbers.
					if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(byzh) from xj where byzh='"+SqlText(this.DiplomaNumberBox.Text.Trim())+"'").ToString()!="0")
					{
                        PageCtrl.ShowMessage(this, "毕业证号分配重复，请核对后重新分配");							
						return;
					}
					else
					{
						// Category "2" always takes bysj from GraduationDateBox. Other categories
						// use the defence date whenever the student has a row in xw_lwdbxx.
						if (StudentCategoryDrop.SelectedValue=="2")
						{
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set bysj='"+SqlText(this.GraduationDateBox.Text)+"',byzh='"+SqlText(this.DiplomaNumberBox.Text)+"' where xh='"+SqlText(id)+"'");
						}
						else
						{
							//是否已经申请过学位
							if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xw_lwdbxx where xh='"+SqlText(id)+"'").ToString()!="0")
							{
								// The update joins xj to xw_lwdbxx on xh and copies b.dbrq into
								// bysj.
								SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set bysj=b.dbrq,byzh='"+SqlText(this.DiplomaNumberBox.Text)+"' from xj a,xw_lwdbxx b where a.xh=b.xh and a.xh='"+SqlText(id)+"' and b.xh='"+SqlText(id)+"'");
							}
							else
							{
								SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set bysj='"+SqlText(this.GraduationDateBox.Text)+"',byzh='"+SqlText(this.DiplomaNumberBox.Text)+"' where xh='"+SqlText(id)+"'");
							}
						}
						
						// Shows the assigned number in the row's txtbyzh box without rebinding the
						// grid.
						TextBox txtByzhText=(TextBox)Myitem.FindControl("txtbyzh");
						txtByzhText.Text=this.DiplomaNumberBox.Text;
						// The next number adds 1 to the trailing digits, keeping the prefix and
						// leading zeros. A failure is reported per row and the loop goes on.
						DiplomaNumberBox.Text=NextNumber(DiplomaNumberBox.Text);
						// Hides the row's LinkButton1 once the row has a number.
						LinkButton myLinkButton=(LinkButton)(Myitem.FindControl("LinkButton1"));
						myLinkButton.Visible=false;
					}
				}
				catch
				{
                    // Reports the failure and moves on to the next row. If the update succeeded
                    // but NextNumber threw, the box still holds the used number, so the next row
                    // hits the duplicate check and the loop stops.
                    PageCtrl.ShowMessage(this, "分配出错，请与管理员联系!");
				}
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have index -1, so only data rows get the hover colour.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}


		/// <summary>
		/// Single-row form of Button1_Click: same duplicate check, date rule, write and advance,
		/// applied to the row whose update command fired.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			try
			{
				if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(byzh) from xj where byzh='"+SqlText(this.DiplomaNumberBox.Text.Trim())+"'").ToString()!="0")
				{
                    PageCtrl.ShowMessage(this, "毕业证号分配重复，请核对后重新分配");							
					return;
				}
				else
				{
					if (StudentCategoryDrop.SelectedValue=="2")
					{
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set bysj='"+SqlText(this.GraduationDateBox.Text)+"',byzh='"+SqlText(this.DiplomaNumberBox.Text)+"' where xh='"+SqlText(id)+"'");
					}
					else
					{
						//是否已经申请过学位
						if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xw_lwdbxx where xh='"+SqlText(id)+"'").ToString()!="0")
						{
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set bysj=b.dbrq,byzh='"+SqlText(this.DiplomaNumberBox.Text)+"' from xj a,xw_lwdbxx b where a.xh=b.xh and a.xh='"+SqlText(id)+"' and b.xh='"+SqlText(id)+"'");
						}
						else
						{
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set bysj='"+SqlText(this.GraduationDateBox.Text)+"',byzh='"+SqlText(this.DiplomaNumberBox.Text)+"' where xh='"+SqlText(id)+"'");
						}
					}

					TextBox txtByzhText=(TextBox)e.Item.FindControl("txtbyzh");
					txtByzhText.Text=this.DiplomaNumberBox.Text;
					DiplomaNumberBox.Text=NextNumber(DiplomaNumberBox.Text);
					LinkButton myLinkButton=(LinkButton)(e.Item.FindControl("LinkButton1"));
					myLinkButton.Visible=false;
				}
			}
			catch
			{
                PageCtrl.ShowMessage(this, "分配出错，请与管理员联系!");
			}
		}

	}
}
