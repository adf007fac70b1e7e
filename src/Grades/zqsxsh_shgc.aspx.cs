/*
 * Shows one student's record, chosen by the xh query-string value, for review, and saves the
 * reviewer's decision. On the first request, Page_Load reads the xj and zqsxdjb data, three review
 * results from py_sjhjxshdxf, the sftg flag, a value from proc_xwkpjjdcx and earned credits from
 * p_xscjcx_proc. It uses them to fill labels, text boxes and drop-downs. cmdAdd_Click writes the
 * drop-down choices and two text boxes back to zqsxdjb, sets status to '1' and returns to
 * zqsxsh_yjsy. The print link passes xh to the print page through Session.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Linq;

	public class zqsxsh_shgc : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox txtzzsxbx;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox TextBox6;
		protected System.Web.UI.WebControls.TextBox TextBox7;
		protected System.Web.UI.WebControls.TextBox TextBox8;
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblds;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.TextBox txtjscf;
		protected System.Web.UI.WebControls.Label lblyxxwxf;
		protected System.Web.UI.WebControls.Label lblyxzxf;
		protected System.Web.UI.WebControls.Label lblwxxwxf;
		protected System.Web.UI.WebControls.Label lblwxxfzs;
		protected System.Web.UI.WebControls.TextBox txtbxkccj;
		protected System.Web.UI.WebControls.TextBox txtkycg;
		protected System.Web.UI.WebControls.TextBox txtdsyj;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.LinkButton LinkExit;
		protected System.Web.UI.WebControls.Label lblxwkcjd;
        protected System.Web.UI.WebControls.TextBox txtshsj;
        protected System.Web.UI.WebControls.TextBox txtjxsj;
        protected System.Web.UI.WebControls.TextBox txtjbyj;
        protected System.Web.UI.WebControls.TextBox txtxshd;
        protected System.Web.UI.WebControls.DropDownList drpxwkcjd;
        protected System.Web.UI.WebControls.DropDownList drpfwh;
        protected System.Web.UI.WebControls.DropDownList drpktjg;
        protected System.Web.UI.WebControls.Label lblyjfx;
        protected System.Web.UI.WebControls.Label lblyx;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.TextBox txtlwktcj;
        protected System.Web.UI.WebControls.DropDownList drpkhdj;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				string strSql="select xj.xh,xj.xm,dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),xsmc=(select xsmc from py_xs where xsbh=xj.yxsh),";
				strSql=strSql+"zy=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),xj.yjfx,zqsxdjb.jlcf,";
                strSql=strSql+"zqsxdjb.zzsxbx,zqsxdjb.jxsj,zqsxdjb.shsj,zqsxdjb.xshd,zqsxdjb.bxkccj,zqsxdjb.dsyj,zqsxdjb.ywkhzp,zqsxdjb.khdj,zqsxdjb.bz,zqsxdjb.lwjkyxx,zqsxdjb.xwlwktcj,isnull(zqsxdjb.fwhjg,0) fwhjg ,isnull(zqsxdjb.xwkpjjd,0) xwkpjjd  ";
				// *= is the old outer-join form: the xj row comes back even with no zqsxdjb row,
				// and its zqsxdjb columns are then null. isnull turns fwhjg and xwkpjjd into 0, so
				// their drop-downs still get a value to select.
				strSql=strSql+" from xj,zqsxdjb where xj.xh*=zqsxdjb.xh and xj.xh=@xh";
				DataTable Dtable=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
				// Each null result is replaced by the same literal that the else branch below uses
				// when the student has no row at all.
				DataTable shdate=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,@" select isnull(shsjcj,'未审核') shsjcj,isnull(jxsjcj,'未审核') jxsjcj,isnull(xsbgcj,'未审核') xsbgcj from py_sjhjxshdxf where xh=@xh",new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
				DataTable sftg=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,@" select sftg from xw_lwktbgsqb where xh=@xh",new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
				if(shdate.Rows.Count>0)
				{
					txtjxsj.Text=shdate.Rows[0]["jxsjcj"].ToString();
					txtshsj.Text=shdate.Rows[0]["shsjcj"].ToString();
					txtxshd.Text=shdate.Rows[0]["xsbgcj"].ToString();
				}
				else
				{
					txtjxsj.Text="未审核";
					txtshsj.Text="未审核";
					txtxshd.Text="未审核";
				}
				// Only a first-row sftg of "0" changes drpktjg. Any other value, or no row, leaves
				// the drop-down as the markup sets it.
				if(sftg.Rows.Count>0&&sftg.Rows[0]["sftg"].ToString()=="0")
				{
					for(int i=0;i<drpktjg.Items.Count;i++)
						if(drpktjg.Items[i].Value=="0")
							drpktjg.Items[i].Selected=true;
				}

				// Everything below, including the credit figures and the drop-down selections,
				// runs only when the xh matches an xj row. An unknown xh leaves the form empty.
				if(Dtable.Rows.Count>0)
				{
					lblxh.Text=Dtable.Rows[0]["xh"].ToString();
					lblxm.Text=Dtable.Rows[0]["xm"].ToString();
					lblds.Text=Dtable.Rows[0]["dsxm"].ToString();
					lblzy.Text=Dtable.Rows[0]["zy"].ToString();
					lblyx.Text=Dtable.Rows[0]["xsmc"].ToString();
					lblyjfx.Text=Dtable.Rows[0]["yjfx"].ToString();
					txtjscf.Text=Dtable.Rows[0]["jlcf"].ToString();
					txtzzsxbx.Text=Dtable.Rows[0]["zzsxbx"].ToString();
					txtbxkccj.Text=Dtable.Rows[0]["bxkccj"].ToString();
					txtdsyj.Text=Dtable.Rows[0]["dsyj"].ToString();
					txtjbyj.Text=Dtable.Rows[0]["ywkhzp"].ToString();
					txtkycg.Text=Dtable.Rows[0]["lwjkyxx"].ToString();
					txtlwktcj.Text=Dtable.Rows[0]["xwlwktcj"].ToString();
					txtbz.Text=Dtable.Rows[0]["bz"].ToString();
					// @xh carries the student, and the four other parameters are passed as "%".
					// Only the jd column of the first returned row is shown.
					SqlParameter[] param=new SqlParameter[5];
					param[0]=new SqlParameter("@nj",SqlDbType.NVarChar);
					param[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
					param[2]=new SqlParameter("@zydm",SqlDbType.NVarChar);
					param[3]=new SqlParameter("@xslb",SqlDbType.NVarChar);
					param[4]=new SqlParameter("@xh",SqlDbType.NVarChar);
					param[0].Value="%";
					param[1].Value="%";
					param[2].Value="%";
					param[3].Value="%";
					param[4].Value=ts.IsNull(Request.QueryString["xh"],"").ToString();
					DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"proc_xwkpjjdcx",param).Tables[0];
					if(dt.Rows.Count>0)
                        lblxwkcjd.Text = dt.Rows[0]["jd"].ToString();
					SqlParameter[] param1=new SqlParameter[2];
					param1[0]=new SqlParameter("@xh",SqlDbType.NVarChar);
					param1[1]=new SqlParameter("@lb",SqlDbType.NVarChar);
					param1[0].Value=ts.IsNull(Request.QueryString["xh"],"").ToString();
					param1[1].Value="0";
					// Only the third result set, Tables[2], is used here, and only its first row,
					// for the yxxwxf and yxzxf figures.
					DataTable xswbldt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",param1).Tables[2];
					string sqlf,sqlt;
					if(xswbldt.Rows.Count>0)
					{
						// zxf sums kcxf over all of the student's py_pyjh rows, and xwxf sums only
						// the rows with xklx '1'. isnull(sum,0) gives 0 instead of null when there
						// are no rows, so the parses below receive a number.
						DataTable zxfdt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,@"select zxf=(select isnull(sum(kcxf),0) from  py_pyjh where xh=@xh),xwxf=(select isnull(sum(kcxf),0) from  py_pyjh where xh=@xh and xklx='1' ) ",new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];						
						sqlt=zxfdt.Rows[0]["zxf"].ToString();
						sqlf=zxfdt.Rows[0]["xwxf"].ToString();
						lblyxxwxf.Text=xswbldt.Rows[0]["yxxwxf"].ToString();
						lblyxzxf.Text=xswbldt.Rows[0]["yxzxf"].ToString();
						// Remaining credit is planned minus earned, floored at zero. With zxf 32
						// and yxzxf 28.5, lblwxxfzs shows 3.5; with yxzxf 34 the difference is -2,
						// so "0" is shown. sqlt holds the zxf sum and sqlf holds xwxf.
						decimal xf=decimal.Parse(sqlf)-decimal.Parse(lblyxxwxf.Text);
						decimal zf=decimal.Parse(sqlt)-decimal.Parse(lblyxzxf.Text);
						if(zf<0)
							lblwxxfzs.Text="0";
						else
							lblwxxfzs.Text=zf.ToString();
						if(xf<0)
							lblwxxwxf.Text="0";
						else
							lblwxxwxf.Text=xf.ToString();
					}
					// khdj has no isnull in the query, so a null khdj reaches SetDrpValue as an
					// empty string.
					PageCtrl.SetDrpValue(drpkhdj,Dtable.Rows[0]["khdj"].ToString());
                    PageCtrl.SetDrpValue(drpfwh,Dtable.Rows[0]["fwhjg"].ToString());
                    PageCtrl.SetDrpValue(drpxwkcjd, Dtable.Rows[0]["xwkpjjd"].ToString());
				}
			}
		}

		/// <summary>
		/// Of the text boxes, only txtdsyj and txtjbyj are saved; the others are filled on load but
		/// not written here. Setting status to '1' moves the student into the reviewed list of
		/// zqsxsh_yjsy, whose filter tests b.status='1'. If the xh has no zqsxdjb row, the update
		/// changes nothing and the redirect still happens.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            string str;
			str="update zqsxdjb set khdj=@khdj,status='1',dsyj=@dsyj,ywkhzp=@ywkhzp,fwhjg=@fwhjg ,xwkpjjd=@xwkpjjd";
			str=str+" where xh=@xh";
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,str,
				new SqlParameter("@khdj",drpkhdj.SelectedValue),
				new SqlParameter("@dsyj",txtdsyj.Text),
				new SqlParameter("@ywkhzp",txtjbyj.Text),
				new SqlParameter("@fwhjg",drpfwh.SelectedValue),
				new SqlParameter("@xwkpjjd",drpxwkcjd.SelectedValue),
				new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString()));
			Response.Redirect("zqsxsh_yjsy.aspx");
		}

		private void LinkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("zqsxsh_yjsy.aspx");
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
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.LinkExit.Click += new System.EventHandler(this.LinkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// The xh travels in Session["zqsxshxh"], not the query string, so it is set before the
        /// script opens the print window. The key "1" keeps the script from being registered twice
        /// in one response.
        /// </summary>
        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            Session["zqsxshxh"] = lblxh.Text.Trim();
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('ReviewPrintPage.aspx')</script>");     
        }
	}
}
