/*
 * Edits one sz_bmgwsbb record through a web form, and for type "1" also its row in sz_bmgwsbb_zj.
 * On first load BindDrop fills the three drop-down lists. When the query string carries gwid,
 * Page_Load then copies that record into the controls. On submit, cmdAdd_Click builds an update
 * (gwid present) or an insert (gwid absent) from quote-escaped text, runs it, writes the
 * sz_bmgwsbb_zj row for type "1", and redirects to szsgsb.aspx. The value of drpgwlx decides which
 * of trHtml, tr1Html and tr2Html are visible, using the same three-way rule in Page_Load and
 * drpgwlx_SelectedIndexChanged.
 */
namespace Gmis.Faculty
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.Mail;



	/// <summary>
	/// szsgsbadd 的摘要说明。
	/// </summary>
	public class szsgsbadd : Nsoft.Common.PageBase
	{

		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpgwlx;
		protected System.Web.UI.WebControls.DropDownList drpxq;

		protected System.Web.UI.WebControls.TextBox txtpjgzl;

		protected System.Web.UI.WebControls.TextBox txtgzbz;

		protected System.Web.UI.WebControls.TextBox txtrgzbz;

		protected System.Web.UI.WebControls.TextBox txtgwzz;

		protected System.Web.UI.WebControls.TextBox txtgwryjbyq;

		protected System.Web.UI.WebControls.TextBox txtsqgwly;

		protected System.Web.UI.WebControls.TextBox txtlxr;

		protected System.Web.UI.WebControls.TextBox txtgwxqrs;

		protected System.Web.UI.WebControls.TextBox txtbz;

		protected System.Web.UI.WebControls.ValidationSummary valSum;

		protected System.Web.UI.WebControls.TextBox txtygzbz;
		/// <summary>
		/// The text of this control is always stored in gwksrq as a quoted string. When editing, it
		/// receives the stored date as yyyy-mm-dd text.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtgwpyksrq;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.TextBox txtgwxx;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;

		protected System.Web.UI.WebControls.TextBox txtbz1;
		protected System.Web.UI.WebControls.TextBox txtxkrs;
		protected System.Web.UI.WebControls.TextBox txtxf;

		protected System.Web.UI.WebControls.TextBox txtkkyx;
		protected System.Web.UI.WebControls.TextBox txtxs;
		protected System.Web.UI.WebControls.TextBox txtzxs;
		protected System.Web.UI.WebControls.TextBox txtkclx;
		protected System.Web.UI.WebControls.TextBox txtzjjs;
		protected System.Web.UI.WebControls.TextBox txtkcmc;

		/// <summary>
		/// Visible only while drpgwlx is "1", the type whose extra values are read from and written
		/// to sz_bmgwsbb_zj.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow trHtml;
		protected System.Web.UI.WebControls.TextBox txtxqgzbz;
		protected System.Web.UI.WebControls.TextBox txtkknjxq;
		protected System.Web.UI.WebControls.TextBox txtjszc;

		/// <summary>
		/// tr1Html and tr2Html are shown together, and only while drpgwlx is "2", the type for
		/// which Page_Load fills txtsgdsxm, txtsgdszc and txtcdkcqk.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow tr1Html;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr2Html;
		protected System.Web.UI.WebControls.TextBox txtsgdsxm;
		protected System.Web.UI.WebControls.TextBox txtsgdszc;
		protected System.Web.UI.WebControls.TextBox txtcdkcqk;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtgwpyjzrq;
	
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			
			if(!this.IsPostBack)
			{
				// The lists are bound first so that the SetDrpValue calls below have items to
				// choose among when the stored codes are applied.
				this.BindDrop();
				#region 修改信息
				//修改
				if(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["gwid"],"").ToString()!="")
				{
					// Converting with style 120 into varchar(10) keeps only the yyyy-mm-dd part of
					// gwksrq and gwjzrq, which is the text form the two date controls receive.
					string strSql="select gwid,gwlx,fbrq,termcode,";
					strSql+="yxsh,pjgzl,hgzbz,dgzbz,mgzbz,xqgz,convert(varchar(10),gwksrq,120) gwksrq,";
					strSql+="convert(varchar(10),gwjzrq,120) gwjzrq,sgdsxm,sgdszc,cdkcqk,";
					strSql+="gwxx,gwzz,gwzgnr,gwryyq,sqgwly,yqrs,sfyx,";
					strSql=strSql+"lxr,lxdh,bz,yjsbshyj,status from sz_bmgwsbb where gwid='"+SqlText(Request.QueryString["gwid"].ToString())+"'";

					// Because the values are read in a loop, the last row's values remain if
					// several rows match gwid. If none match, the form keeps the defaults that
					// BindDrop just bound.
					SqlDataReader dr=GmisData.SqlData.ExecuteReader(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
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


						// The type just set from the stored gwlx decides which extra rows are
						// shown and which extra values are loaded.
						if(this.drpgwlx.SelectedValue=="1")
						{
							this.trHtml.Visible=true;
							this.tr1Html.Visible=false;
							this.tr2Html.Visible=false;

							strSql="select gwid,kcmc,zjjs,jszc,kkxnjxq,kkyx,kclx,weekxs,zxs,xf,xkrs,bz";
							strSql=strSql+" from sz_bmgwsbb_zj where gwid='"+SqlText(Request.QueryString["gwid"].ToString())+"'";
							// Only the first sz_bmgwsbb_zj row for this gwid is used. If there is
							// none, the course boxes stay empty.
							DataTable dt1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0];
							if(dt1.Rows.Count>0)
							{
								this.txtkcmc.Text=dt1.Rows[0]["kcmc"].ToString();
								this.txtzjjs.Text=dt1.Rows[0]["zjjs"].ToString();
								this.txtjszc.Text=dt1.Rows[0]["jszc"].ToString();
								this.txtkknjxq.Text=dt1.Rows[0]["kkxnjxq"].ToString();
								this.txtkkyx.Text=dt1.Rows[0]["kkyx"].ToString();
								this.txtkclx.Text=dt1.Rows[0]["kclx"].ToString();
								// The names cross over: txtzxs holds weekxs and txtxs holds zxs,
								// and cmdAdd_Click writes them back the same way.
								this.txtzxs.Text=dt1.Rows[0]["weekxs"].ToString();
								this.txtxs.Text=dt1.Rows[0]["zxs"].ToString();
								this.txtxf.Text=dt1.Rows[0]["xf"].ToString();
								this.txtxkrs.Text=dt1.Rows[0]["xkrs"].ToString();
								this.txtbz1.Text=dt1.Rows[0]["bz"].ToString();
							}
						}
						else if(this.drpgwlx.SelectedValue=="2")
						{
							this.tr1Html.Visible=true;
							this.tr2Html.Visible=true;
							this.trHtml.Visible=false;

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
					dr.Close();
				}
				#endregion
			}
		}
		/// <summary>
		/// 下拉列表绑定
		/// </summary>
		private void BindDrop()
		{
			string yxsh;
			// With a non-empty session value, drpyx is narrowed to the yxsh values linked to one
			// xwhbh. Without one, every py_xs row is listed.
			if(Nsoft.Common.PageBase.ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				// ExecuteScalar keeps the first column of the first row: an xwhbh with qybz '1',
				// whose last two characters are not "00", that appears as fwhbh for the session's
				// yxsh. With no match, IsNull turns the result into "".
				yxsh=Nsoft.Common.PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xwhbh from xk_xwh where qybz='1' and right(xwhbh,2)!='00' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='"+SqlText(Nsoft.Common.PageBase.ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString())+"')"),"").ToString();
				// No blank entry is inserted in this branch, so the first linked yxsh is selected
				// by default.
				this.drpyx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select a.yxsh,b.xsmc from xw_fwh_yx a,py_xs b where a.yxsh=b.xsbh and a.fwhbh='"+SqlText(yxsh)+"'");
				this.drpyx.DataValueField="yxsh";
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataBind();
			}
			else
			{
				
				this.drpyx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs order by xsbh");
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataBind();
				// The blank-valued entry at index 0 lets the list start with nothing chosen.
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			}

			//学期
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			this.drpxq.DataSource=dv;
			this.drpxq.DataTextField="termname";
			this.drpxq.DataValueField="termcode";
			this.drpxq.DataBind();

			this.drpgwlx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select szlb,szlbm from dm_szlb order by szlbm").Tables[0].DefaultView;
			this.drpgwlx.DataTextField="szlb";
			this.drpgwlx.DataValueField="szlbm";
			this.drpgwlx.DataBind();
			// A blank-valued entry is what cmdAdd_Click rejects with a message before writing
			// anything.
			this.drpgwlx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Doubles each single quote so the text stays inside one SQL string literal; for example
		/// a'b becomes a''b. A null value is returned as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

		#region web窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the Load, Click and
			// SelectedIndexChanged handlers are attached before those events are raised.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.drpgwlx.SelectedIndexChanged += new System.EventHandler(this.drpgwlx_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Nothing is written while the type list is on its blank entry.
			if(this.drpgwlx.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择岗位类型");
			else
			{


				string strSql="";
				string strSql1="";
				// A non-empty gwid in the query string means an edit. The same test chooses
				// between update and insert here and again for sz_bmgwsbb_zj below.
				if(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["gwid"],"").ToString()!="")
				{
					//修改岗位信息
					strSql="update sz_bmgwsbb set gwlx='"+SqlText(this.drpgwlx.SelectedValue)+"',termcode='"+SqlText(this.drpxq.SelectedValue)+"',";
					strSql=strSql+"yxsh='"+SqlText(this.drpyx.SelectedValue)+"',";

					// Each optional field follows one rule: if its trimmed text is empty the
					// column is set to null, otherwise the quoted text is written.
					if(this.txtpjgzl.Text.Trim()!="")
						strSql=strSql+"pjgzl='"+SqlText(this.txtpjgzl.Text.Trim())+"',";
					else
						strSql=strSql+"pjgzl=null,";

					if(this.txtgzbz.Text.Trim()!="")
						strSql=strSql+"hgzbz='"+SqlText(this.txtgzbz.Text)+"',";
					else
						strSql=strSql+"hgzbz=null,";

					if(this.txtrgzbz.Text.Trim()!="")
						strSql=strSql+"dgzbz='"+SqlText(this.txtrgzbz.Text.Trim())+"',";
					else
						strSql=strSql+"dgzbz=null,";

					if(this.txtygzbz.Text.Trim()!="")
						strSql=strSql+"mgzbz='"+SqlText(this.txtygzbz.Text.Trim())+"',";
					else
						strSql=strSql+"mgzbz=null,";

					if(this.txtxqgzbz.Text.Trim()!="")
						strSql=strSql+"xqgz='"+SqlText(this.txtxqgzbz.Text.Trim())+"',";
					else
						strSql=strSql+"xqgz=null,";



					// Both dates are always written as quoted text, even when blank, unlike the
					// null-on-blank fields around them.
					strSql=strSql+"gwksrq='"+SqlText(this.txtgwpyksrq.Text)+"',gwjzrq='"+SqlText(this.txtgwpyjzrq.Text)+"',";
					if(this.txtsgdsxm.Text.Trim()!="")
						strSql=strSql+"sgdsxm='"+SqlText(this.txtsgdsxm.Text)+"',";
					else
						strSql=strSql+"sgdsxm=null,";
					
					if(this.txtsgdszc.Text.Trim()!="")
						strSql=strSql+"sgdszc='"+SqlText(this.txtsgdszc.Text)+"',";
					else
						strSql=strSql+"sgdszc=null,";


					if(this.txtcdkcqk.Text.Trim()!="")
						strSql=strSql+"cdkcqk='"+SqlText(this.txtcdkcqk.Text)+"',";
					else
						strSql=strSql+"cdkcqk=null,";

					// These fields, together with lxr, lxdh and bz, are always written as quoted
					// strings, so an empty box stores an empty string rather than null.
					strSql=strSql+"gwxx='"+SqlText(this.txtgwxx.Text)+"',gwzz='"+SqlText(this.txtgwzz.Text)+"',";
					strSql=strSql+"gwryyq='"+SqlText(this.txtgwryjbyq.Text)+"',sqgwly='"+SqlText(this.txtsqgwly.Text)+"',";
					if(this.txtgwxqrs.Text.Trim()!="")
						strSql=strSql+"yqrs='"+SqlText(this.txtgwxqrs.Text)+"',";
					else
						strSql=strSql+"yqrs=null,";
					
					strSql=strSql+"lxr='"+SqlText(this.txtlxr.Text)+"',";
					strSql=strSql+"lxdh='"+SqlText(this.txtlxdh.Text)+"',bz='"+SqlText(this.txtbz.Text)+"' where gwid='"+SqlText(Request.QueryString["gwid"].ToString())+"'";
				}
				else
				{
					
					
					// The insert names no columns, so the values must line up by position with the
					// table. They follow the column order that Page_Load reads after gwid, and
					// today's date goes into the fbrq position.
					strSql="insert into sz_bmgwsbb";
					strSql=strSql+" select '"+SqlText(this.drpgwlx.SelectedValue)+"','"+System.DateTime.Now.ToString("yyyy-MM-dd")+"' ,'"+SqlText(this.drpxq.SelectedValue)+"',";
					strSql=strSql+" '"+SqlText(this.drpyx.SelectedValue)+"',";

					if(this.txtpjgzl.Text.Trim()!="")
						strSql=strSql+"'"+SqlText(this.txtpjgzl.Text)+"',";
					else
						strSql=strSql+"null,";

					if(this.txtgzbz.Text.Trim()!="")
						strSql=strSql+"'"+SqlText(this.txtgzbz.Text)+"',";
					else
						strSql=strSql+"null,";

					if(this.txtrgzbz.Text.Trim()!="")
						strSql=strSql+"'"+SqlText(this.txtrgzbz.Text)+"',";
					else
						strSql=strSql+"null,";

					if(this.txtygzbz.Text.Trim()!="")
						strSql=strSql+"'"+SqlText(this.txtygzbz.Text)+"',";
					else
						strSql=strSql+"null,";

					if(this.txtxqgzbz.Text.Trim()!="")
						strSql=strSql+"'"+SqlText(this.txtxqgzbz.Text)+"',";
					else
						strSql=strSql+"null,";


					strSql=strSql+"'"+ SqlText(this.txtgwpyksrq.Text)+"','"+ SqlText(this.txtgwpyjzrq.Text)+"',";

					if(this.txtsgdsxm.Text.Trim()!="")
						strSql=strSql+"'"+SqlText(this.txtsgdsxm.Text)+"',";
					else
						strSql=strSql+"null,";
					
					if(this.txtsgdszc.Text.Trim()!="")
						strSql=strSql+"'"+SqlText(this.txtsgdszc.Text)+"',";
					else
						strSql=strSql+"null,";


					if(this.txtcdkcqk.Text.Trim()!="")
						strSql=strSql+"'"+SqlText(this.txtcdkcqk.Text)+"',";
					else
						strSql=strSql+"null,";


					// The literal null falls in the gwzgnr position, which this form never fills.
					strSql=strSql+"'"+SqlText(this.txtgwxx.Text)+"','"+SqlText(this.txtgwzz.Text)+"',null,";
					strSql=strSql+"'"+SqlText(this.txtgwryjbyq.Text)+"','"+SqlText(this.txtsqgwly.Text)+"',";

					if(this.txtgwxqrs.Text.Trim()!="")
						strSql=strSql+"'"+SqlText(this.txtgwxqrs.Text)+"',";
					else
						strSql=strSql+"null,";

					// '1' fills the sfyx position, and the trailing '' and '0' below fill yjsbshyj
					// and status.
					strSql=strSql+"'1','"+SqlText(this.txtlxr.Text)+"','"+SqlText(this.txtlxdh.Text)+"',";

					strSql=strSql+"'"+SqlText(this.txtbz.Text)+"','','0'";
				}
				// The main record is written before any sz_bmgwsbb_zj work, and the insert branch
				// below reads max(gwid) only after this call.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
				// Only type "1" touches sz_bmgwsbb_zj; for any other type that table is left
				// unchanged.
				if(this.drpgwlx.SelectedValue=="1")
				{
					if(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["gwid"],"").ToString()!="")
					{
						//修改专家信息
						strSql1="if not exists(select gwid from sz_bmgwsbb_zj where gwid=@gwid) insert into sz_bmgwsbb_zj(gwid) values(@gwid) update sz_bmgwsbb_zj set";

						if(this.txtkcmc.Text.Trim()!="")
							strSql1=strSql1+" kcmc='"+SqlText(this.txtkcmc.Text)+"',";
						else
							strSql1=strSql1+" kcmc=null,";

						if(this.txtzjjs.Text.Trim()!="")
							strSql1=strSql1+" zjjs='"+SqlText(this.txtzjjs.Text)+"',";
						else
							strSql1=strSql1+" zjjs=null,";

						if(this.txtjszc.Text.Trim()!="")
							strSql1=strSql1+" jszc='"+SqlText(this.txtjszc.Text.Trim())+"',";
						else
							strSql1=strSql1+" jszc=null,";

						if(this.txtkknjxq.Text.Trim()!="")
							strSql1=strSql1+" kkxnjxq='"+SqlText(this.txtkknjxq.Text)+"',";
						else
							strSql1=strSql1+" kkxnjxq=null,";

						if(this.txtkkyx.Text.Trim()!="")
							strSql1=strSql1+" kkyx='"+SqlText(this.txtkkyx.Text)+"',";
						else
							strSql1=strSql1+" kkyx=null,";

						if(this.txtkclx.Text.Trim()!="")
							strSql1=strSql1+" kclx='"+SqlText(this.txtkclx.Text)+"',";
						else
							strSql1=strSql1+" kclx=null,";

						if(this.txtzxs.Text.Trim()!="")
							strSql1=strSql1+" weekxs='"+SqlText(this.txtzxs.Text)+"',";
						else
							strSql1=strSql1+" weekxs=null,";
						
						if(this.txtxs.Text.Trim()!="")
							strSql1=strSql1+" zxs='"+SqlText(this.txtxs.Text)+"',";
						else
							strSql1=strSql1+" zxs=null,";
						
						if(this.txtxf.Text.Trim()!="")
							strSql1=strSql1+" xf='"+SqlText(this.txtxf.Text)+"',";
						else
							strSql1=strSql1+" xf=null,";
						
						if(this.txtxkrs.Text.Trim()!="")
							strSql1=strSql1+" xkrs='"+SqlText(this.txtxkrs.Text)+"',";
						else
							strSql1=strSql1+" xkrs=null,";

						strSql1=strSql1+" bz='"+SqlText(this.txtbz1.Text)+"' where gwid='"+SqlText(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["gwid"],"").ToString())+"'";
					}
					else
					{
						// The largest gwid is read after the main insert has run, and isnull makes
						// it 1 when the table is empty. That value becomes the first column of the
						// new sz_bmgwsbb_zj row.
						string strMaxId=GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select isnull(max(gwid),1) from sz_bmgwsbb").ToString();
						strSql1="insert into sz_bmgwsbb_zj ";

						strSql1=strSql1+"select '"+SqlText(strMaxId)+"',";

						if(this.txtkcmc.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtkcmc.Text)+"',";
						else
							strSql1=strSql1+"null,";

						if(this.txtzjjs.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtzjjs.Text)+"',";
						else
							strSql1=strSql1+"null,";

						if(this.txtjszc.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtjszc.Text)+"',";
						else
							strSql1=strSql1+"null,";

						if(this.txtkknjxq.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtkknjxq.Text)+"',";
						else
							strSql1=strSql1+"null,";

						if(this.txtkkyx.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtkkyx.Text)+"',";
						else
							strSql1=strSql1+"null,";

						if(this.txtkclx.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtkclx.Text)+"',";
						else
							strSql1=strSql1+"null,";

						if(this.txtzxs.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtzxs.Text)+"',";
						else
							strSql1=strSql1+"null,";
						
						if(this.txtxs.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtxs.Text)+"',";
						else
							strSql1=strSql1+"null,";
						
						if(this.txtxf.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtxf.Text)+"',";
						else
							strSql1=strSql1+"null,";
						
						if(this.txtxkrs.Text.Trim()!="")
							strSql1=strSql1+"'"+SqlText(this.txtxkrs.Text)+"',";
						else
							strSql1=strSql1+"null,";


						strSql1=strSql1+"'"+SqlText(this.txtbz1.Text)+"'";
					}
					// The @gwid parameter is taken from the query string in both branches, but
					// only the update text refers to it.
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql1,new SqlParameter("@gwid",Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["gwid"],"").ToString()));
				}


				// Reached only after every write above has returned; an exception from any of them
				// skips the redirect.
				Response.Redirect("szsgsb.aspx");
			}
			
		}

		private void drpgwlx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Applies the same rule as Page_Load: "1" shows trHtml, "2" shows tr1Html and tr2Html,
			// and any other value hides all three.
			if(this.drpgwlx.SelectedValue=="1")
			{
				this.trHtml.Visible=true;
				this.tr1Html.Visible=false;
				this.tr2Html.Visible=false;
			}
			else if(this.drpgwlx.SelectedValue=="2")
			{
				this.tr1Html.Visible=true;
				this.tr2Html.Visible=true;
				this.trHtml.Visible=false;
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
