/*
 * Edits one row of xj_jxjxsfpjlb, or creates one when no id is in the query string. On first load
 * the jxjfl query value picks which code table fills drojxjlb, and an id loads the stored row into
 * the form. Entering xh looks up xm, the ssyx code and nj. Choosing a type fills jxjje.
 * cmdAdd_Click checks a quota built from lblyx1 and lblnj, calls Update or Add, and returns to
 * ScholarshipAwardListPage.aspx, so those two labels must be filled by one of the lookups before a
 * save.
 */
namespace Gmis.Scholarship
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using Nsoft;

	public class ScholarshipAwardEditPage : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Single record object that cmdAdd_Click fills field by field and passes to Update or Add
		/// on jxjxsfpjlb.
		/// </summary>
		LogicLayer.xj_jxjxsfpjlbDetails details=new LogicLayer.xj_jxjxsfpjlbDetails();
		LogicLayer.xj_jxjxsfpjlb jxjxsfpjlb=new LogicLayer.xj_jxjxsfpjlb();



		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.TextBox txtjxjje;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtgznx;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.TextBox txtfpnd;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.DropDownList drojxjlb;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.Label lblyx1;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.Label lblzy1;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.Label lblnj;

		/// <summary>
		/// Doubles each single quote and maps null to an empty string, so a value can be placed
		/// between quotes in the hand-built SQL on this page.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only on the first request, because rebinding on a postback would reset drojxjlb and
			// the user's entries.
			if(!Page.IsPostBack)
			{
				// Must run before the row is loaded: the selection loop below can only mark items
				// this binding has added. A missing or unknown jxjfl leaves the list empty.
				BindDrop(ts.IsNull(Request.QueryString["jxjfl"],"").ToString());
				// An fpnd in the query string, which the list page sends when adding, is set first
				// and so takes precedence over the stored value.
				if(ts.IsNull(Request.QueryString["fpnd"],"").ToString()!="")
					txtfpnd.Text=Request.QueryString["fpnd"].ToString();
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					string sql="select id,xh,xm,fpnd,ssyx,jxjlb,gznx,jxjje,bz from xj_jxjxsfpjlb where id='"+SqlEscape(Request.QueryString["id"])+"'";
					DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
					if(dt.Rows.Count>0)
					{
						DataRow dr=dt.Rows[0];
						txtxh.Text=ts.IsNull(dr["xh"],"").ToString();
						txtxm.Text=ts.IsNull(dr["xm"],"").ToString();
						// lblyx1 keeps the raw ssyx code for the quota query, while lblyx shows
						// the xsmc found for it in py_xs.
						lblyx.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xsmc from py_xs where xsbh='"+SqlEscape(ts.IsNull(dr["ssyx"],"").ToString())+"'"),"").ToString();
						lblyx1.Text=ts.IsNull(dr["ssyx"],"").ToString();
						// nj is not on the award row, so it is read from xj by xh; cmdAdd_Click
						// needs it in lblnj.
						lblnj.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select nj from xj where xh='"+SqlEscape(ts.IsNull(dr["xh"],"").ToString())+"'"),"").ToString();
						txtjxjje.Text=ts.IsNull(dr["jxjje"],"").ToString();
						txtbz.Text=ts.IsNull(dr["bz"],"").ToString();
						if(txtfpnd.Text=="")
							txtfpnd.Text=ts.IsNull(dr["fpnd"],"").ToString();
						// Marks the item whose value equals the stored jxjlb. If that code is not
						// in the list bound for this jxjfl, the placeholder stays selected.
						for (int i=0;i<drojxjlb.Items.Count;i++)
						{
							if(drojxjlb.Items[i].Value==dr["jxjlb"].ToString())
								drojxjlb.Items[i].Selected=true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Codes 20, 30 and 50 keep dm_yxjxjfpszb rows whose fpszdm starts with the same two
		/// characters. Code 40 keeps dm_zxjxjfpbzszb rows starting with 4, and any other status
		/// binds nothing. Each branch adds a placeholder with an empty value at the top, which
		/// cmdAdd_Click rejects as no type chosen.
		/// </summary>
		private void BindDrop(string status)
		{
			switch (status)
			{
				case "20":
					drojxjlb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select fpszdm,fpszmc from dm_yxjxjfpszb where left(fpszdm,2)='20'");
					drojxjlb.DataTextField="fpszmc";
					drojxjlb.DataValueField="fpszdm";
					drojxjlb.DataBind();
					drojxjlb.Items.Insert(0,new ListItem("--请选择--",""));
					break;
				case "30":
					drojxjlb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select fpszdm,fpszmc from dm_yxjxjfpszb where left(fpszdm,2)='30'");
					drojxjlb.DataTextField="fpszmc";
					drojxjlb.DataValueField="fpszdm";
					drojxjlb.DataBind();
					drojxjlb.Items.Insert(0,new ListItem("--请选择--",""));
					break;
				case "40":
					drojxjlb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select fpszdm,fpszmc from dm_zxjxjfpbzszb where left(fpszdm,1)='4'");
					drojxjlb.DataTextField="fpszmc";
					drojxjlb.DataValueField="fpszdm";
					drojxjlb.DataBind();
					drojxjlb.Items.Insert(0,new ListItem("--请选择--",""));
					break;
				case "50":
					drojxjlb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select fpszdm,fpszmc from dm_yxjxjfpszb where left(fpszdm,2)='50'");
					drojxjlb.DataTextField="fpszmc";
					drojxjlb.DataValueField="fpszdm";
					drojxjlb.DataBind();
					drojxjlb.Items.Insert(0,new ListItem("--请选择--",""));
					break;
				default:
					break;
			}
		}
		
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
			this.txtxh.TextChanged += new System.EventHandler(this.txtxh_TextChanged);
			this.drojxjlb.SelectedIndexChanged += new System.EventHandler(this.drojxjlb_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}


		private void txtxh_TextChanged(object sender, System.EventArgs e)
		{
			// v_zy is joined on the first character of xsfl followed by zydm; only the first
			// matching row is used.
			string strSql="select a.xm,a.yxsh,b.xsmc,a.zydm,c.zymc,a.nj from xj a left join py_xs b on a.yxsh=b.xsbh left join v_zy c";
			strSql=strSql+" on left(a.xsfl,1)+a.zydm=c.id where a.xh='"+SqlEscape(ts.IsNull(txtxh.Text,"").ToString())+"'";
			DataSet Myds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
			if(Myds.Tables[0].Rows.Count>0)
			{
				txtxm.Text=ts.IsNull(Myds.Tables[0].Rows[0]["xm"],"").ToString();
				lblyx.Text=ts.IsNull(Myds.Tables[0].Rows[0]["xsmc"],"").ToString();
				lblyx1.Text=ts.IsNull(Myds.Tables[0].Rows[0]["yxsh"],"").ToString();
				lblnj.Text=ts.IsNull(Myds.Tables[0].Rows[0]["nj"],"").ToString();
			}
			else
			{
				// Clearing txtxm matters because cmdAdd_Click refuses to save while it is blank.
				// An unknown xh therefore cannot be saved with values left over from an earlier
				// lookup.
				txtxm.Text="";
				lblyx.Text="";
				lblyx1.Text="";
				lblnj.Text="";
				Response.Write("<script>alert('没有该学生的记录！');</script>");
			}

		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if(txtxm.Text.Trim()=="")
				Response.Write("<script>alert('请正确填写学生信息!');</script>");
			else if(drojxjlb.SelectedValue=="")
				Response.Write("<script>alert('请选择奖学金类别!');</script>");
			else
			{
				// The quota is count(xh)*0.1 rounded to a whole number, over xj rows with the same
				// yxsh and nj. Rows whose zydm has three characters ending in 2 are not counted.
				// For example, 47 counted rows give round(4.7)=5 places. Only 4 rows give
				// round(0.4)=0, and then the check below refuses every save for that yxsh and nj.
				int bping=int.Parse(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select convert(int,round(count(xh)*0.1,0)) from xj where yxsh='"+SqlEscape(this.lblyx1.Text)+"' and nj='"+SqlEscape(this.lblnj.Text)+"' and xh not in(select xh from xj where len(zydm)=3 and right(zydm,1)='2' and yxsh='"+SqlEscape(this.lblyx1.Text)+"' and nj='"+SqlEscape(this.lblnj.Text)+"')").ToString());
				int num=0;
				// Counts existing awards of the chosen type for the department and intake year,
				// leaving out the same excluded group of students and the record being edited.
				num=int.Parse(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj_jxjxsfpjlb where jxjlb='"+SqlEscape(drojxjlb.SelectedValue)+"' and id<>'"+SqlEscape(Request.QueryString["id"])+"' and xh in(select xh from xj where yxsh='"+SqlEscape(lblyx1.Text)+"' and nj='"+SqlEscape(this.lblnj.Text)+"') and xh not in(select xh from xj where yxsh='"+SqlEscape(lblyx1.Text)+"' and nj='"+SqlEscape(this.lblnj.Text)+"' and len(zydm)=3 and right(zydm,1)='2' )").ToString());
				// The save is refused when the count has already reached the quota.
				if(num>=bping)
				{
					PageCtrl.ShowMessage(this,"分配名额以满!");
				}
				else
				{
					// id is null when adding. gznx and shjg are written as a fixed 0.
					details.id=Request.QueryString["id"];
					details.xh=txtxh.Text;
					details.xm=txtxm.Text;
					details.fpnd=txtfpnd.Text;
					details.ssyx=lblyx1.Text;
					details.jxjlb=drojxjlb.SelectedValue;
					details.gznx="0";
					details.jxjje=this.txtjxjje.Text;
					details.shjg="0";
					details.bz=this.txtbz.Text;
					// A non-empty id means an existing row is being changed. Both branches return
					// to the list page after the write.
					if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
					{
						jxjxsfpjlb.Update(details);
						Response.Redirect("ScholarshipAwardListPage.aspx");
					}
					else
					{
						jxjxsfpjlb.Add(details);
						Response.Redirect("ScholarshipAwardListPage.aspx"); 
					}
				}
			}
		}

		/// <summary>
		/// For jxjfl 40 the amount column depends on xsfl read from xj: 10 reads ssbzed, 11 reads
		/// bsbzed, and any other xsfl leaves txtjxjje unchanged.
		/// </summary>
		private void drojxjlb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strSql="";
			strSql="select xsfl from xj where xh='"+SqlEscape(this.txtxh.Text)+"'";
			string xsfl="";
			xsfl=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql),"").ToString();
			if(ts.IsNull(Request.QueryString["jxjfl"],"").ToString()=="40")
			{
				if(xsfl=="10")
				{
					strSql="select ssbzed from dm_zxjxjfpbzszb where fpszdm='"+SqlEscape(drojxjlb.SelectedValue)+"'";
					this.txtjxjje.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql),"").ToString();
				}
				if(xsfl=="11")
				{
					strSql="select bsbzed from dm_zxjxjfpbzszb where fpszdm='"+SqlEscape(drojxjlb.SelectedValue)+"'";
					this.txtjxjje.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql),"").ToString();
				}
			}
			// For 20, 30 and 50 fped is read from dm_yxjxjfpszb, the same table BindDrop used for
			// these codes.
			if(ts.IsNull(Request.QueryString["jxjfl"],"").ToString()=="20" || ts.IsNull(Request.QueryString["jxjfl"],"").ToString()=="30"||ts.IsNull(Request.QueryString["jxjfl"],"").ToString()=="50")
				this.txtjxjje.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select fped from dm_yxjxjfpszb where fpszdm='"+SqlEscape(drojxjlb.SelectedValue)+"'"),"").ToString();

		}



	}
}
