/*
 * Edits the thesis-defense result of one student, whose xh arrives as the id query value. First
 * load fills read-only labels with the student's names and codes, fills the committee list with
 * entries whose ssyx matches the student's yxsh, and prefills the form from any existing xw_lwdbxx
 * row. Saving enforces a two-thirds vote rule, then adds or updates the record depending on
 * Session["Status"], which the list page sets. It then marks the xj_dblwxxb row with status '2'
 * and the bydbtg result, and redirects according to the exit query value.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using LogicLayer;
	using  Nsoft.Common;
	using GmisData;

	/// <summary>
	///		Summary description for xls_lwdbxxedit.
	/// </summary>
	public class xls_lwdbxxedit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList txtxwhdm;
		protected System.Web.UI.WebControls.TextBox txtjsrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.TextBox txtbdrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox txtfjsrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.TextBox txtyjyrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
		protected System.Web.UI.WebControls.TextBox txtqtrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
		protected System.Web.UI.WebControls.TextBox txtcjtprs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
		protected System.Web.UI.WebControls.DropDownList txtlwdbcj;
		protected System.Web.UI.WebControls.TextBox txtwjccqk;
		protected System.Web.UI.WebControls.DropDownList txtxwsyyf;
		protected System.Web.UI.WebControls.TextBox txtsxwyytkcj;
		/// <summary>
		/// Attendance count; together with txttyrs it feeds the two-thirds check in cmdAdd_Click.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtcxrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator7;
		protected System.Web.UI.WebControls.TextBox txtwkjsjdjzs;
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator8;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.TextBox txtyxxf;
		protected System.Web.UI.WebControls.TextBox txtbtyrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator9;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
		protected System.Web.UI.WebControls.TextBox txtyxxf1;
		protected System.Web.UI.WebControls.TextBox txtqqrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator10;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
		protected System.Web.UI.WebControls.TextBox txtzgf;
		protected System.Web.UI.WebControls.TextBox txtsynd;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator12;
		protected System.Web.UI.WebControls.TextBox txtzdf;
		protected System.Web.UI.WebControls.TextBox txtpc;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtpjf;
		protected System.Web.UI.WebControls.TextBox txtbz;
		/// <summary>
		/// Holds the xh that the GetDetails lookup and every save statement use as their key.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblid;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblxslx;
		protected System.Web.UI.WebControls.Label lblds;
		protected System.Web.UI.WebControls.Label lbllwtm;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.RadioButtonList rbldbjl;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.TextBox txtdbrq;
		/// <summary>
		/// Committee list; when it is empty, saving is refused.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList droDBWYH;
		protected System.Web.UI.WebControls.LinkButton linkSearch;
		protected System.Web.UI.WebControls.LinkButton cmdexit;
		/// <summary>
		/// The labels ending in 1 hold codes (xslbm, dsbh, yxsh, zydm) beside the matching labels
		/// that show names.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxslx1;
		protected System.Web.UI.WebControls.Label lblds1;
		protected System.Web.UI.WebControls.Label lblyx1;
		protected System.Web.UI.WebControls.Label lblzy1;
		protected System.Web.UI.WebControls.Label lbllwid;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

		/// <summary>
		/// Same quoting as on the list page: single quotes are doubled and null becomes an empty
		/// string.
		/// </summary>
		private static string QuoteSql(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Loading runs only on the first request; on postback the controls keep what the user
			// typed.
			if (!Page.IsPostBack)
			{
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					string strSql;

					strSql="select a.xh,a.xm,a.xslb xslbm,b.xslb,a.dsbh,c.dsxm,d.lwtm,a.yxsh,e.xsmc,a.zydm,f.mc zymc from xj a left join dm_xslb b on a.xslb=b.xslbm";
					strSql+=" left join xk_dsxx c on a.dsbh=c.dsbh left join xj_dblwxxb d on a.xh=d.xh left join py_xs e on a.yxsh=e.xsbh left join py_zy f";
					// Left joins keep the student row even when dm_xslb, xk_dsxx, xj_dblwxxb,
					// py_xs or py_zy has no match, and those labels then show empty text.
					strSql+=" on a.zydm=f.zydm where a.xh='"+QuoteSql(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";
					DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0];
					if (dt.Rows.Count>0)
					{
						DataRow dr = dt.Rows[0];
						lblxh.Text=dr["xh"].ToString();
						lblxm.Text=dr["xm"].ToString();
						lblds.Text=dr["dsxm"].ToString();
						lblds1.Text=dr["dsbh"].ToString();
						lblxslx.Text=dr["xslb"].ToString();
						lblxslx1.Text=dr["xslbm"].ToString();
						lblzy.Text=dr["zymc"].ToString();
						lblzy1.Text=dr["zydm"].ToString();
						lbllwtm.Text=dr["lwtm"].ToString();
						lblyx.Text=dr["xsmc"].ToString();
						lblyx1.Text=dr["yxsh"].ToString();
						// The committee list is loaded only when the student row is found, so an
						// unknown id leaves it empty and cmdAdd_Click then refuses to save.
						droDBWYH.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct bh,mc from by_dbwyhxx where ssyx='"+QuoteSql(dr["yxsh"].ToString())+"'");
						droDBWYH.DataTextField="mc";
						droDBWYH.DataValueField="bh";
						droDBWYH.DataBind();
					}
					
					//学位申请信息
					strSql="select * from xw_lwdbxx where xh='"+QuoteSql(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";
					// Runs whether or not the student row was found; when a saved result exists,
					// it fills the form fields.
					dt = new DataTable();
					dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0];
					if(dt.Rows.Count>0)
					{
						DataRow drr=dt.Rows[0];
						DateTime dbrq;
						// A date that cannot be parsed leaves the text box empty instead of
						// raising an error.
						if(DateTime.TryParse(drr["dbrq"].ToString(),out dbrq)) txtdbrq.Text=dbrq.ToString("yyyy-MM-dd");
						txtjsrs.Text=drr["dbjss"].ToString();
						txtbdrs.Text=drr["dbbds"].ToString();
						txtfjsrs.Text=drr["dbfjss"].ToString();
						txtyjyrs.Text=drr["dbggs"].ToString();
						txtcxrs.Text=drr["cjbjs"].ToString();
						txttyrs.Text=drr["tys"].ToString();
						txtbtyrs.Text=drr["fds"].ToString();
						txtqqrs.Text=drr["qqs"].ToString();
						// Any dbjl other than "1", including empty, selects "0".
						rbldbjl.SelectedValue=drr["dbjl"].ToString()=="1"?"1":"0";
						// Selects the committee item whose value matches the saved dbwyhbh; with
						// no match, the list keeps its default selection.
						for(int i=0;i<droDBWYH.Items.Count;i++)
						{
							if(droDBWYH.Items[i].Value == drr["dbwyhbh"].ToString())
								droDBWYH.Items[i].Selected = true;
						}

					}
				}
				
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdexit.Click += new System.EventHandler(this.cmdexit_Click);
			this.linkSearch.Click += new System.EventHandler(this.linkSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//论文答辩条件  声明通过人数需要达到出席人数的三分之二以上

			Page.Validate();
			// Stops before any count is parsed if a validator on the page fails.
			if(!Page.IsValid)
				return;
			// Blank counts are taken as 0, and non-blank text goes straight to decimal.Parse.
			decimal tys=txttyrs.Text.Trim()==""?0:decimal.Parse(txttyrs.Text.Trim());
			decimal cxs=txtcxrs.Text.Trim()==""?0:decimal.Parse(txtcxrs.Text.Trim());
			decimal num=0;
			// With zero attendance the ratio stays 0, so choosing pass is then rejected.
			if(cxs>0)
				num=tys/cxs;
			// Example: 6 of 9 attending gives 0.6667, which meets the 0.666666 threshold; 5 of 9
			// gives 0.5556 and, with pass selected, only shows an alert. Choosing fail skips this
			// check.
			if (num<decimal.Parse(0.666666.ToString()) && rbldbjl.SelectedValue=="1")
			{
				Response.Write("<script language=javascript>alert('只有当同意人数占出席人数三分之二以上时,您才能选择通过答辩!');</script>");

			}//论文答辩委员会必须输入
			else if (droDBWYH.Items.Count<1)
			{
				Response.Write("<script>alert('答辩委员会信息必须输入！');</script>");
			}
			else
			{
				// Starts from what GetDetails returns for this xh, then overwrites the form-backed
				// fields below.
				xw_lwdbxxDetails details=new xw_lwdbxx().GetDetails(lblxh.Text);
				details.xh=lblxh.Text;
				details.dbrq=txtdbrq.Text;
				details.dbjss=txtjsrs.Text;
				details.dbbds=txtbdrs.Text;
				details.dbfjss=txtfjsrs.Text;
				details.dbggs=txtyjyrs.Text;
				details.cjbjs=txtcxrs.Text;
				details.tys=txttyrs.Text;
				details.fds=txtbtyrs.Text;
				details.qqs=txtqqrs.Text;
				details.dbjl=rbldbjl.SelectedValue;
				if(droDBWYH.Items.Count>0)
					details.dbwyhbh=droDBWYH.SelectedValue;

				try
				{
					// Status "1" (the list page's saved mode) updates the existing row and "0"
					// adds a new one; any other value saves nothing but still reaches the redirect
					// below.
					if(ts.IsNull(Session["Status"],"").ToString()=="1")
					{
						new xw_lwdbxx().Update(details);
						//修改论文答辩的状态 
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set status='2' where xh='"+QuoteSql(lblxh.Text)+"'");
						if(rbldbjl.SelectedValue=="1")//2006/1/4 更新论文答辩的结论 标志
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set bydbtg='1' where xh='"+QuoteSql(lblxh.Text)+"'");
						if(rbldbjl.SelectedValue=="0")//2006/1/4 更新论文答辩的结论 标志
							SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set bydbtg='0' where xh='"+QuoteSql(lblxh.Text)+"'");
					}
					else
						if(ts.IsNull(Session["Status"],"").ToString()=="0")
					{
						new xw_lwdbxx().Add(details);
						//修改论文答辩的状态 
						SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set status='2' where xh='"+QuoteSql(lblxh.Text)+"'");
						if(rbldbjl.SelectedValue=="1")//2006/1/4 更新论文答辩的结论 标志
							SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set bydbtg='1' where xh='"+QuoteSql(lblxh.Text)+"'");
						if(rbldbjl.SelectedValue=="0")//2006/1/4 更新论文答辩的结论 标志
							SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set bydbtg='0' where xh='"+QuoteSql(lblxh.Text)+"'");
					}
					
					// Returns to the list page named by the exit query value; any other value
					// leaves the user on this page.
					if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="xls") 
						Response.Redirect("xls_lwdbxx.aspx");
					else
						if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="tdxls")
						Response.Redirect("tdxls_lwdbxx.aspx");
					else
						if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="zyxws")
						Response.Redirect("ThesisDefenseListPage.aspx");
				}
				catch(Exception ep)
				{
					// A failure in any save statement shows the exception message in a browser
					// alert.
					Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ep.Message)+"');</script>");
				}
				
			}

		}

		private void linkSearch_Click(object sender, System.EventArgs e)
		{
			// The selected committee bh goes both into session and into the query string of the
			// popup opened on DefenseCommitteePage.aspx.
			Session["dbwyhInfoview"]=droDBWYH.SelectedValue;
			Response.Write("<script language=javascript>window.open('DefenseCommitteePage.aspx?id="+droDBWYH.SelectedValue+"');</script>");
		}

		private void cmdexit_Click(object sender, System.EventArgs e)
		{
			// Same exit mapping as after a successful save; an unknown or missing exit value does
			// nothing.
			if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="xls") 
				Response.Redirect("xls_lwdbxx.aspx");
			else
				if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="tdxls")
				Response.Redirect("tdxls_lwdbxx.aspx");
			else
				if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="zyxws")
				Response.Redirect("ThesisDefenseListPage.aspx");
		}
	}
}
