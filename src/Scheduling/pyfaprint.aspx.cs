/*
 * Renders a printable view of one record from py_pyfa_m and its course rows from py_pyfa, chosen
 * by the zydm, xslb, nd and yxsh query-string values. Page_Load runs its queries on the first
 * request only. It fills the text labels from the header row, binds the course rows to dgData and
 * the dm_kclb list to dgkclx, and then merges repeated cells in dgData by setting RowSpan and
 * hiding the cells below. Last, it fills the discipline labels and title from a lookup chosen by
 * xslb. Code 20 hides most of those labels and shows a single category name instead.
 */
using System;

namespace Gmis.Scheduling
{
	public class pyfaprint : Nsoft.Common.PageBase
	{
		/// <summary>
		/// These fields match controls declared in the page markup, and ASP.NET assigns them by
		/// control ID, so renaming a field needs the same change to the control's ID.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblml;
		protected System.Web.UI.WebControls.Label lblyjxkdm;
		protected System.Web.UI.WebControls.Label lblejxkdm;
		protected System.Web.UI.WebControls.Label lblejxkmc;
		protected System.Web.UI.WebControls.Label lblyjxkmc;
		protected System.Web.UI.WebControls.Label lblpymb;
		protected System.Web.UI.WebControls.DataList dgList;
		protected System.Web.UI.WebControls.Label lblTitle;

		protected System.Web.UI.WebControls.Label xkml;

		protected System.Web.UI.WebControls.Label xkdm;
		protected System.Web.UI.WebControls.Label lblxkmc;
		protected System.Web.UI.WebControls.Label ejxkdm;
		protected System.Web.UI.WebControls.Label lblleft;

		protected System.Web.UI.WebControls.Label ejxkmc;
		protected System.Web.UI.WebControls.Label lblright;
		protected System.Web.UI.WebControls.Label lblxxnx;
		protected System.Web.UI.WebControls.Label lblpyfs;
		protected System.Web.UI.WebControls.Label lblbdsm;
		protected System.Web.UI.WebControls.Label lblyjfx;
		protected System.Web.UI.WebControls.DataList dgkclx;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblpyhj;
	
	/// <summary>
	/// Does nothing unless all four query-string values are non-empty. With any of them missing or
	/// blank, the page renders with empty labels and grids.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
		{
			// All loading happens on the initial request. Postbacks do not re-run any query.
			if(!Page.IsPostBack)
			{

				//校验map参数"zydm","xslb","nd"是否为有效参数
				if (ts.IsNull(Request.QueryString["zydm"],"").ToString()=="" || ts.IsNull(Request.QueryString["xslb"],"").ToString()==""||ts.IsNull(Request.QueryString["nd"],"").ToString()==""||ts.IsNull(Request.QueryString["yxsh"],"").ToString()=="") 
				{
				}
				else
				{
					// Doubling each single quote keeps the value inside the quoted SQL literal it
					// is concatenated into. For example, a'b becomes a''b.
					string zydm=Request.QueryString["zydm"].ToString().Replace("'","''");
					string xslb=Request.QueryString["xslb"].ToString().Replace("'","''");
					string nd=Request.QueryString["nd"].ToString().Replace("'","''");
					string yxsh=Request.QueryString["yxsh"].ToString().Replace("'","''");
					
					//取培养目标
                    System.Data.CommandType cmdype;
                    string sql;

					cmdype=System.Data.CommandType.Text;
					// Reads the header row for the four keys. If no row matches, Rows[0] below
					// throws IndexOutOfRangeException.
					sql="select yjfx,zynr,zsy,pymb,fabz,bdsm from py_pyfa_m where zydm='"+zydm+"' and xsfl='"+xslb+"' and nd='"+nd+"' and yxsh='"+yxsh+"'";
					System.Data.DataTable dtTmp= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),cmdype,sql).Tables[0];
					// Labels emit their text as HTML, so CRLF pairs are turned into <br> to keep
					// the stored line breaks. Column-to-label pairing does not follow the names:
					// fabz goes to lblxxnx, zsy to lblpyhj, and zynr to lblpyfs.
					lblpymb.Text=ts.IsNull(dtTmp.Rows[0]["pymb"],"").ToString().Replace("\r\n","<br>");
					lblxxnx.Text=ts.IsNull(dtTmp.Rows[0]["fabz"],"").ToString().Replace("\r\n","<br>");
					lblyjfx.Text=ts.IsNull(dtTmp.Rows[0]["yjfx"],"").ToString().Replace("\r\n","<br>");
					lblpyhj.Text=ts.IsNull(dtTmp.Rows[0]["zsy"],"").ToString().Replace("\r\n","<br>");
					lblpyfs.Text=ts.IsNull(dtTmp.Rows[0]["zynr"],"").ToString().Replace("\r\n","<br>");
					lblbdsm.Text=ts.IsNull(dtTmp.Rows[0]["bdsm"],"").ToString().Replace("\r\n","<br>");

					//取学科课程
					
					sql="select a.kcbh,d.kcmc,kclx=(select kclb from dm_kclb where kclbm=a.kclx),a.kcxs,a.kcxf,zu,zunum1,zunum2,";
					// kclxcount is the number of rows in the same plan that share this row's kclx.
					// zunumcount is the number of rows with a non-zero zu equal to this row's zu.
					// These counts are what the span logic below needs.
					sql=sql+" kclxcount=(select count(*) from py_pyfa aa where aa.zydm='"+zydm+"' and aa.xsfl='"+xslb+"' and aa.nd='"+nd+"' and aa.yxsh='"+yxsh+"' and aa.kclx=a.kclx), ";
					sql=sql+" zunumcount=(select count(*) from py_pyfa ab where ab.zydm='"+zydm+"' and isnull(ab.zu,0)<>0 and ab.xsfl='"+xslb+"' and nd='"+nd+"' and ab.yxsh='"+yxsh+"' and ab.zu=a.zu),a.sm, ";
					// A kksj value of '9' is shown as the fixed label text instead of the raw
					// code. a.kksj is also selected a second time unchanged.
					sql=sql+" case when a.kksj='9' then '未定' else a.kksj end kksj,a.kksj,b.ksfs,c.skfs,a.bz from py_pyfa a left join dm_ksfs b";
					sql=sql+" on a.ksfs=b.ksfsm left join dm_skfs c on a.kkfs=c.skfsm left join py_kc d";
					sql=sql+" on a.kcbh=d.kcbh where zydm='"+zydm+"' and xsfl='"+xslb+"' and nd='"+nd+"' and a.yxsh='"+yxsh+"'";
					// Sorting by kclx then zu puts equal values on adjacent rows. The merge loop
					// below depends on this, because it only compares each row with the one before
					// it.
					sql=sql+"  order by kclx,zu ";
					cmdype=System.Data.CommandType.Text;
				   
										
					 // Reuses dtTmp for the course rows. The header values have already been
					 // copied into labels.
					 dtTmp= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),cmdype,sql).Tables[0];
					dgData.DataSource=dtTmp.DefaultView;
					dgData.DataBind();
					// zu and kkml hold the last cell text that started a merged group. Both start
					// empty, so the first row always starts a group.
					string zu="";
					string kkml="";
				
				//取课程类型
				sql="select kclb from dm_kclb order by kclb";
				// cmdype is still Text from the course query.
				dgkclx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),cmdype,sql).Tables[0].DefaultView;
					dgkclx.DataBind();
					//画表格
					//如果当前行课程类型等于上一行课程类型，则表格的课程类型当前行不显示
					int i;
							
					// This runs after DataBind, so the grid's Items already exist. Cell indexes
					// refer to grid columns, not to query columns.
					for(i=0;i<dgData.Items.Count;i++)
					{
						// A new value in cell 0 starts a group: the cell spans the number of rows
						// given by cell 9, and later rows with the same text hide their cell 0.
						// For example, three adjacent rows with the same cell 0 text and "3" in
						// cell 9 of the first row give one cell spanning three rows.
						if(dgData.Items[i].Cells[0].Text!=zu)
						{
							// int.Parse throws if cell 9 does not hold an integer, including the
							// "&nbsp;" the grid renders for a null value.
							dgData.Items[i].Cells[0].RowSpan  =int.Parse(dgData.Items[i].Cells[9].Text);
							zu=dgData.Items[i].Cells[0].Text;                             
						}
						else
							dgData.Items[i].Cells[0].Visible=false;
						// "&nbsp;" is what the grid renders for an empty bound value. Rows without
						// a cell 11 value are never merged and keep their own cell 8. They also
						// leave kkml unchanged.
						if(dgData.Items[i].Cells[11].Text!=kkml&&dgData.Items[i].Cells[11].Text!="&nbsp;")
						{
							// Cell 8 spans the row count taken from cell 10, parsed the same way
							// as cell 9 above.
							dgData.Items[i].Cells[8].RowSpan =int.Parse(dgData.Items[i].Cells[10].Text);
							// Builds the cell 8 text as the prefix literal, then cell 12, then "-"
							// plus cell 13 plus two spaces unless cell 13 is "0", then the old
							// cell 8 text and cell 14. For example, with 2 and 0 it yields prefix,
							// "2", then the text; with 2 and 3 it yields prefix, "2-3  ", then the
							// text.
							dgData.Items[i].Cells[8].Text ="选"+dgData.Items[i].Cells[12].Text+(dgData.Items[i].Cells[13].Text=="0"?"":"-"+dgData.Items[i].Cells[13].Text+"  ")+dgData.Items[i].Cells[8].Text+dgData.Items[i].Cells[14].Text;
							kkml=dgData.Items[i].Cells[11].Text;
						}
						else
						{
							// Only a repeated non-empty cell 11 value hides cell 8, because the
							// row above already spans it.
							if(dgData.Items[i].Cells[11].Text!="&nbsp;")
						   dgData.Items[i].Cells[8].Visible=false;                            
						}
					}
                    //取学生专业目录
                    switch (ts.IsNull(Request.QueryString["xslb"], "").ToString())
                    {
                        // The academic cases (10, 11, 30, 31 and 12) run the same discipline
                        // lookup on py_zy by zydm. They differ only in the title suffix. Any other
                        // xslb value leaves these labels and lblTitle unset.
                        case "10":
                            //取学术型硕士
                            System.Data.DataTable dtzym = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text, "select a.jwzydm,b.jwzymc,b.yjxkdm,c.xkmc yjxkmc,b.mldm,d.mlmc  from  py_zy a left join xk_xwzydm b on a.jwzydm=b.jwzydm left join xk_yjxk c on b.yjxkdm=c.xkdm left join xk_ml d on b.mldm=d.mldm where a.zydm='" + zydm + "'").Tables[0];
                            // Rows[0] throws if py_zy has no row for zydm. Missing joined values
                            // show as empty text.
                            lblejxkdm.Text = ts.IsNull(dtzym.Rows[0]["jwzydm"], "").ToString();
                            lblejxkmc.Text = ts.IsNull(dtzym.Rows[0]["jwzymc"], "").ToString();
                            lblyjxkdm.Text = ts.IsNull(dtzym.Rows[0]["yjxkdm"], "").ToString();
                            lblyjxkmc.Text = ts.IsNull(dtzym.Rows[0]["yjxkmc"], "").ToString();
                            lblml.Text = ts.IsNull(dtzym.Rows[0]["mlmc"], "").ToString();
                            string zymc = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select mc from py_zy where zydm='" + zydm + "'").ToString();
                            // The title is the application title followed by a fixed suffix for
                            // this student category.
                            lblTitle.Text = Nsoft.Common.PageBase.ApplicationTitle.ToString()+ "硕士研究生培养方案";
                            break;
                        // Same lookup and label filling as case 10, with a different title suffix.
                        case "11":
                            //取学术型博士
                            System.Data.DataTable dtzym1 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select a.jwzydm,b.jwzymc,b.yjxkdm,c.xkmc yjxkmc,b.mldm,d.mlmc  from  py_zy a left join xk_xwzydm b on a.jwzydm=b.jwzydm left join xk_yjxk c on b.yjxkdm=c.xkdm left join xk_ml d on b.mldm=d.mldm where a.zydm='" + zydm + "'").Tables[0];
                            lblejxkdm.Text = ts.IsNull(dtzym1.Rows[0]["jwzydm"], "").ToString();
                            lblejxkmc.Text = ts.IsNull(dtzym1.Rows[0]["jwzymc"], "").ToString();
                            lblyjxkdm.Text = ts.IsNull(dtzym1.Rows[0]["yjxkdm"], "").ToString();
                            lblyjxkmc.Text = ts.IsNull(dtzym1.Rows[0]["yjxkmc"], "").ToString();
                            lblml.Text = ts.IsNull(dtzym1.Rows[0]["mlmc"], "").ToString();
                            string zymc1 = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select mc from py_zy where zydm='" + zydm + "'").ToString();
                            lblTitle.Text = Nsoft.Common.PageBase.ApplicationTitle.ToString()+"博士研究生培养方案";
                            break;
                        case "20":
                            //取专业学位型硕士
                            xkdm.Visible = false;
                            // Case 20 has no discipline codes, so it hides the code and name
                            // labels and their captions and reuses the catalogue row for a
                            // category name.
                            lblyjxkdm.Visible = false;
                            lblxkmc.Visible = false;
                            lblyjxkmc.Visible = false;
                            ejxkdm.Visible = false;
                            lblejxkdm.Visible = false;
                            ejxkmc.Visible = false;
                            lblejxkmc.Visible = false;
                            lblleft.Visible = false;
                            lblright.Visible = false;
                            
                            // The caption changes to the category label, and lblml then holds the
                            // category name instead of a catalogue name.
                            xkml.Text = "领域类别";
                            
                            // Finds category names for every xk_sbxwzy row whose lbdm matches one
                            // used by xwzydm = zydm. Only the first row is shown.
                            System.Data.DataTable dtzylymc = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select b.dmmc lymc from xk_sbxwzy a,xk_gclydm b where a.lbdm=b.dm and a.lbdm in(select lbdm from xk_sbxwzy where xwzydm='"+zydm+"')").Tables[0];
                            // Unlike the other cases, an empty result is tolerated here, and lblml
                            // stays empty.
                            if(dtzylymc.Rows.Count >0)
                                lblml.Text = ts.IsNull(dtzylymc.Rows[0]["lymc"], "").ToString();

                            lblTitle.Text = Nsoft.Common.PageBase.ApplicationTitle.ToString() + "专业学位生研究生培养方案";
                            break;
                        // Same lookup and label filling as case 10, with a different title suffix.
                        case "30":
                            //取同等学力型硕士
                            System.Data.DataTable dtzym3 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select a.jwzydm,b.jwzymc,b.yjxkdm,c.xkmc yjxkmc,b.mldm,d.mlmc  from  py_zy a left join xk_xwzydm b on a.jwzydm=b.jwzydm left join xk_yjxk c on b.yjxkdm=c.xkdm left join xk_ml d on b.mldm=d.mldm where a.zydm='" + zydm + "'").Tables[0];
                            lblejxkdm.Text = ts.IsNull(dtzym3.Rows[0]["jwzydm"], "").ToString();
                            lblejxkmc.Text = ts.IsNull(dtzym3.Rows[0]["jwzymc"], "").ToString();
                            lblyjxkdm.Text = ts.IsNull(dtzym3.Rows[0]["yjxkdm"], "").ToString();
                            lblyjxkmc.Text = ts.IsNull(dtzym3.Rows[0]["yjxkmc"], "").ToString();
                            lblml.Text = ts.IsNull(dtzym3.Rows[0]["mlmc"], "").ToString();
                            string zymc3 = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select mc from py_zy where zydm='" + zydm + "'").ToString();
                            lblTitle.Text = Nsoft.Common.PageBase.ApplicationTitle.ToString()+"同等学力硕士研究生培养方案";
                            break;
                        // Same lookup and label filling as case 10, with a different title suffix.
                        case "31":
                            //取同等学力型博士
                            System.Data.DataTable dtzym2 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select a.jwzydm,b.jwzymc,b.yjxkdm,c.xkmc yjxkmc,b.mldm,d.mlmc  from  py_zy a left join xk_xwzydm b on a.jwzydm=b.jwzydm left join xk_yjxk c on b.yjxkdm=c.xkdm left join xk_ml d on b.mldm=d.mldm where a.zydm='" + zydm + "'").Tables[0];
                            lblejxkdm.Text = ts.IsNull(dtzym2.Rows[0]["jwzydm"], "").ToString();
                            lblejxkmc.Text = ts.IsNull(dtzym2.Rows[0]["jwzymc"], "").ToString();
                            lblyjxkdm.Text = ts.IsNull(dtzym2.Rows[0]["yjxkdm"], "").ToString();
                            lblyjxkmc.Text = ts.IsNull(dtzym2.Rows[0]["yjxkmc"], "").ToString();
                            lblml.Text = ts.IsNull(dtzym2.Rows[0]["mlmc"], "").ToString();
                            string zymc2 = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select mc from py_zy where zydm='" + zydm + "'").ToString();
                            lblTitle.Text = Nsoft.Common.PageBase.ApplicationTitle.ToString() + "同等学力博士研究生培养方案";
                            break;
                        // Same lookup and label filling as case 10, with a different title suffix.
                        case "12":
                            //取学术型硕博连读
                            System.Data.DataTable dtzym4 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select a.jwzydm,b.jwzymc,b.yjxkdm,c.xkmc yjxkmc,b.mldm,d.mlmc  from  py_zy a left join xk_xwzydm b on a.jwzydm=b.jwzydm left join xk_yjxk c on b.yjxkdm=c.xkdm left join xk_ml d on b.mldm=d.mldm where a.zydm='" + zydm + "'").Tables[0];
                            lblejxkdm.Text = ts.IsNull(dtzym4.Rows[0]["jwzydm"], "").ToString();
                            lblejxkmc.Text = ts.IsNull(dtzym4.Rows[0]["jwzymc"], "").ToString();
                            lblyjxkdm.Text = ts.IsNull(dtzym4.Rows[0]["yjxkdm"], "").ToString();
                            lblyjxkmc.Text = ts.IsNull(dtzym4.Rows[0]["yjxkmc"], "").ToString();
                            lblml.Text = ts.IsNull(dtzym4.Rows[0]["mlmc"], "").ToString();
                            string zymc4 = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select mc from py_zy where zydm='" + zydm + "'").ToString();
                            lblTitle.Text = Nsoft.Common.PageBase.ApplicationTitle.ToString() + "硕博连读研究生培养方案";
                            break;

                    }

				}
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event. Without that call, nothing on
		/// the page is filled. base.OnInit then raises Init for other subscribers.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
