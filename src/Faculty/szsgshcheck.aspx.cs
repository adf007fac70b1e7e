/*
 * Shows one job posting from sz_bmgwsbb, chosen by the gwid query string, for review, and stores
 * the reviewer's opinion. BindDrop fills the department, term and type lists first so the loaded
 * codes can be selected in them. The selected type decides which extra rows show: "1" loads course
 * detail from sz_bmgwsbb_zj, "2" shows three supervisor fields from the main row, and any other
 * value hides both. cmdAdd_Click saves txtyxyj into yjsbshyj, sets status '1' and returns to
 * szsgsh.aspx, where the row then appears among entries whose status is not '0'.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Belbedor.Common;

namespace Gmis.Faculty
{
	public class szsgshcheck : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpgwlx;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.TextBox txtpjgzl;
		protected System.Web.UI.WebControls.TextBox txtgzbz;
		protected System.Web.UI.WebControls.TextBox txtrgzbz;
		protected System.Web.UI.WebControls.TextBox txtygzbz;
		protected System.Web.UI.WebControls.TextBox txtgwxqrs;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.TextBox txtlxr;
		protected System.Web.UI.WebControls.TextBox txtgwxx;
		protected System.Web.UI.WebControls.TextBox txtgwzz;
		protected System.Web.UI.WebControls.TextBox txtgwryjbyq;
		protected System.Web.UI.WebControls.TextBox txtsqgwly;
		protected System.Web.UI.WebControls.TextBox txtyxyj;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtgwpyksrq;
		protected System.Web.UI.WebControls.TextBox txtbz1;
		protected System.Web.UI.WebControls.TextBox txtxkrs;
		protected System.Web.UI.WebControls.TextBox txtxf;
		protected System.Web.UI.WebControls.TextBox txtkkyx;
		protected System.Web.UI.WebControls.TextBox txtxs;
		protected System.Web.UI.WebControls.TextBox txtzxs;
		protected System.Web.UI.WebControls.TextBox txtkclx;
		protected System.Web.UI.WebControls.TextBox txtkknjxq;
		protected System.Web.UI.WebControls.TextBox txtzjjs;
		protected System.Web.UI.WebControls.TextBox txtkcmc;
		protected System.Web.UI.HtmlControls.HtmlTableRow trHtml;
		protected System.Web.UI.WebControls.TextBox txtxqgzbz;
		protected System.Web.UI.WebControls.TextBox txtjszc;
		protected System.Web.UI.WebControls.TextBox txtsgdsxm;
		protected System.Web.UI.WebControls.TextBox txtsgdszc;
		protected System.Web.UI.WebControls.TextBox txtcdkcqk;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr1Html;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr2Html;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtgwpyjzrq;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Runs before the record is read so the lists already hold their items when
				// SetDrpValue is given the stored codes.
				BindDrop();
				// With no gwid the lists are filled but every field stays empty.
				if(ts.IsNull(Request.QueryString["gwid"],"").ToString() != "")
				{				
					string strSQL="select gwid,gwlx,fbrq,termcode,";
					strSQL+="yxsh,pjgzl,hgzbz,dgzbz,mgzbz,xqgz,convert(varchar(10),gwksrq,120) gwksrq,";
					strSQL+="convert(varchar(10),gwjzrq,120) gwjzrq,sgdsxm,sgdszc,cdkcqk,";
					strSQL+="gwxx,gwzz,gwzgnr,gwryyq,sqgwly,yqrs,sfyx,";
					strSQL+="lxr,lxdh,bz,yjsbshyj,status from sz_bmgwsbb where gwid='"+SqlQuote(Request.QueryString["gwid"].ToString())+"'";
					// The using block disposes the reader when the loop ends; if no row matches,
					// the fields stay blank, and if several did, the last one read would fill
					// them.
					using(SqlDataReader dr=SqlData.ExecuteReader(DbConfig.GetSetting(), CommandType.Text, strSQL))
					while(dr.Read())
					{
						PageCtrl.SetDrpValue(this.drpgwlx,dr["gwlx"].ToString());
						PageCtrl.SetDrpValue(this.drpxq,dr["termcode"].ToString());
						PageCtrl.SetDrpValue(this.drpyx,dr["yxsh"].ToString());
						this.txtpjgzl.Text=dr["pjgzl"].ToString();
						this.txtgzbz.Text=dr["hgzbz"].ToString();
						this.txtrgzbz.Text=dr["dgzbz"].ToString();
						this.txtygzbz.Text=dr["mgzbz"].ToString();
						this.txtxqgzbz.Text=dr["xqgz"].ToString();
						this.txtgwxqrs.Text=dr["yqrs"].ToString();
						this.txtgwpyksrq.Text=dr["gwksrq"].ToString();
						this.txtgwpyjzrq.Text=dr["gwjzrq"].ToString();
						this.txtlxdh.Text=dr["lxdh"].ToString();
						this.txtlxr.Text=dr["lxr"].ToString();
						this.txtgwxx.Text=dr["gwxx"].ToString();
						this.txtgwzz.Text=dr["gwzz"].ToString();
						this.txtgwryjbyq.Text=dr["gwryyq"].ToString();
						this.txtsqgwly.Text=dr["sqgwly"].ToString();
						this.txtbz.Text=dr["bz"].ToString();
						this.txtyxyj.Text=dr["yjsbshyj"].ToString();
						// Tests the list's selected value rather than the raw column, so the
						// branch depends on the stored gwlx having been selected in drpgwlx.
						if(this.drpgwlx.SelectedValue=="1")
						{
							this.trHtml.Visible=true;
							this.tr1Html.Visible=false;
							this.tr2Html.Visible=false;
							// Only the first detail row for this gwid is shown; with none, the
							// course boxes stay empty while their row is visible.
							strSQL="select gwid,kcmc,zjjs,jszc,kkxnjxq,kkyx,kclx,weekxs,zxs,xf,xkrs,bz";
							strSQL+=" from sz_bmgwsbb_zj where gwid='"+SqlQuote(Request.QueryString["gwid"].ToString())+"'";
							DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSQL).Tables[0];
							if(dt.Rows.Count>0)
							{
								txtkcmc.Text=dt.Rows[0]["kcmc"].ToString();
								txtzjjs.Text=dt.Rows[0]["zjjs"].ToString();
								txtjszc.Text=dt.Rows[0]["jszc"].ToString();
								txtkknjxq.Text=dt.Rows[0]["kkxnjxq"].ToString();
								txtkkyx.Text=dt.Rows[0]["kkyx"].ToString();
								txtkclx.Text=dt.Rows[0]["kclx"].ToString();
								txtzxs.Text=dt.Rows[0]["weekxs"].ToString();
								txtxs.Text=dt.Rows[0]["zxs"].ToString();
								txtxf.Text=dt.Rows[0]["xf"].ToString();
								txtxkrs.Text=dt.Rows[0]["xkrs"].ToString();
								txtbz1.Text=dt.Rows[0]["bz"].ToString();
							}
						}
						else if(this.drpgwlx.SelectedValue=="2")
						{
							this.tr1Html.Visible=true;
							this.tr2Html.Visible=true;
							this.trHtml.Visible=false;
							// These three fields come from the main record already in the reader,
							// so no second query is needed.
							this.txtsgdsxm.Text=dr["sgdsxm"].ToString();
							this.txtsgdszc.Text=dr["sgdszc"].ToString();
							this.txtcdkcqk.Text=dr["cdkcqk"].ToString();
						}
						else
						{
							this.trHtml.Visible=false;
							this.tr1Html.Visible=false;
							this.tr2Html.Visible=false;
						}
					}
				}
			}
		}

		private static string SqlQuote(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}

		private void BindDrop()
		{
			// When the session holds the user's department, the list is limited to departments
			// sharing its xwhbh. The scalar query picks an xwhbh from xk_xwh with qybz '1' whose
			// last two characters are not '00' and which links to that department in xw_fwh_yx.
			// The next query lists every department linked to that xwhbh. Without a session
			// department, all of py_xs is listed.
			if(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				string xwhbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from xk_xwh where qybz='1' and right(xwhbh,2)!='00' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='"+SqlQuote(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString())+"')"),"").ToString();
				// A DataSet source binds its first table; this branch adds no placeholder, so the
				// first department is selected by default.
				drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select a.yxsh,b.xsmc from xw_fwh_yx a,py_xs b where a.yxsh=b.xsbh and a.fwhbh='"+SqlQuote(xwhbh)+"'");
				drpyx.DataValueField="yxsh";
				drpyx.DataTextField="xsmc";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs order by xsbh");
				drpyx.DataValueField="xsbh";
				drpyx.DataTextField="xsmc";
				drpyx.DataBind();
				// Inserted after DataBind because binding replaces the items, leaving an entry
				// with an empty value at index 0.
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			}
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			this.drpxq.DataSource=dv;
			this.drpxq.DataTextField="termname";
			this.drpxq.DataValueField="termcode";
			this.drpxq.DataBind();
			// The szlbm codes bound here are the values Page_Load compares with "1" and "2".
			this.drpgwlx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select szlb,szlbm from dm_szlb order by szlbm").Tables[0].DefaultView;
			this.drpgwlx.DataTextField="szlb";
			this.drpgwlx.DataValueField="szlbm";
			this.drpgwlx.DataBind();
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Writes the opinion text and status '1' for the gwid from the query string, then returns
		/// to the list page, which restores its saved term index on load.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "Update sz_bmgwsbb set yjsbshyj='"+SqlQuote(txtyxyj.Text)+"',status='1' where gwid='"+SqlQuote(ts.IsNull(Request.QueryString["gwid"],"").ToString())+"'");
			Response.Redirect("szsgsh.aspx");
		}
	}
}
