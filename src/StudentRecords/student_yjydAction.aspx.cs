/*
 * A page for adding, editing or viewing one student status-change record in xj_xjyd, which also
 * rewrites the matching student row in xj. On the first request, Page_Load binds the department,
 * major, grade and change-type lists. It then either clears the form for Action "0" or loads the
 * record named by id, and webFace locks fields according to Action. ydqkpd runs whenever the
 * change type is chosen or loaded, and decides which extra inputs show and which status radio
 * button is preset. cmdAdd_Click reads Action and id from the query string again, writes the
 * record and the student row, and redirects to student_yjyd.aspx with App_no, as cmdExit_Click
 * also does.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Collections;
	using Nsoft.Common;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using LogicLayer;
	using GmisData;
	using System.Data.SqlClient;
	/// <summary>
	/// student_yjydAction 的摘要说明。
	/// </summary>
	public class student_yjydAction : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxsxm;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.TextBox txtydyy;
		protected System.Web.UI.WebControls.TextBox txtydwh;
		protected System.Web.UI.WebControls.TextBox txttfrq;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		/// <summary>
		/// When checked on save, xj.jsxym is set to '3'; otherwise it is set to an empty string.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chjsxy;
		/// <summary>
		/// Saving with this checked writes status '2' to xj; rdtozx writes status '1' instead.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton rdtocd;
		protected System.Web.UI.WebControls.RadioButton rdtozx;
		/// <summary>
		/// Its selected value is saved into the record's bz column, but only when the change type
		/// is 101.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpnx;
		protected System.Web.UI.WebControls.Label lblxjnx;
		/// <summary>
		/// New student number, used only when it is non-empty on save; it can be typed in only
		/// after Chksfqy enables it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnewxh;
		protected System.Web.UI.WebControls.Label txthfxh;
		/// <summary>
		/// Change date, copied as text into xj_xjyd.ydrq.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtydrq;
		/// <summary>
		/// Re-entry time, shown only for type 102 and written to xj.rxrq or passed to p_xjyd_hfrx.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxsj;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		/// <summary>
		/// Table row holding the extra inputs that ydqkpd shows for types 102, 109 and 110.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow tr;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.Label lbltxlr;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.CheckBox Chksfqy;
		/// <summary>
		/// Change-type list; its value picks the layout in ydqkpd and the extra database writes in
		/// cmdAdd_Click.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList dlistyd;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// On the client, the keydown handler replaces Enter's key code 13 with Tab's key code
			// 9 for the student-number box.
			txtxh.Attributes.Add("onkeydown","if(event.keyCode==13) event.keyCode=9"); 
			// The list bindings and initial layout run only on the first request; postbacks keep
			// them through view state.
			if(!IsPostBack)
			{
				PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
				tr.Visible			=false;
				lbltxlr.Visible		=false;
				// These extra inputs start hidden, and ydqkpd shows only the ones the selected
				// change type needs.
				drpyx.Visible		=false;//转入的院系，专业
				drpzy.Visible		=false;
				drpnj.Visible		=false;	
				txtrxsj.Visible		=false;
				txtnewxh.Enabled	=false; //不能修改
				Chksfqy.Visible		=false;
	
				// Binding selects the first department by default, and the major query below
				// filters on that selection.
				drpyx.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0];
				drpyx.DataTextField="xsmc";
                drpyx.DataValueField="xsbh";
				drpyx.DataBind();

				// drpyx_SelectedIndexChanged runs the same query again when the department
				// changes.
				drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_zy where zydm in (select zydm from py_xs_zy where xsbh=@xsbh ) ",new SqlParameter[]{new SqlParameter("@xsbh",drpyx.SelectedValue)}).Tables[0];
				drpzy.DataTextField="mc";
				drpzy.DataValueField="zydm";
				drpzy.DataBind();

				// Lists the distinct non-empty grades in descending order.
				drpnj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj where isnull(nj,'') not in('') order by nj desc").Tables[0];
				drpnj.DataTextField="nj";
                drpnj.DataValueField="nj";
				drpnj.DataBind();

				string _action="";
				if(Request.QueryString["Action"]!=null)
					_action=Request.QueryString["Action"].ToString();
				string _id="";
				if(Request.QueryString["id"]!=null)
					_id=Request.QueryString["id"].ToString();
			
				// BindYD must run before ClearTxt or GetStudent_YDXX, because both of them set the
				// selection in dlistyd.
				BindYD();
				// Action "0" starts a blank entry; any other Action with an id loads that record;
				// with neither, the form keeps its bound defaults.
				if(_action=="0")ClearTxt();
				else if(_id!="")GetStudent_YDXX(_id);

				webFace(_action);				
		
			}
		}
		#region ClearTxt

		/// <summary>
		/// Resets the student number, date, reason and document fields and selects the first change
		/// type; ydqkpd is not called, so the layout stays as Page_Load set it.
		/// </summary>
		private void ClearTxt()
		{
			txtxh.Text=""; 
			txtydrq.Text="";
			txtydyy.Text=""; 
			txtydwh.Text=""; 

			dlistyd.SelectedIndex=0;
		}

		#endregion


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and control handlers before base.OnInit, so
		/// Page_Load is already subscribed when the Load event fires.
		/// </summary>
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.txtxh.TextChanged += new System.EventHandler(this.txtxh_TextChanged);
			this.dlistyd.SelectedIndexChanged += new System.EventHandler(this.dlistyd_SelectedIndexChanged);
			this.Chksfqy.CheckedChanged += new System.EventHandler(this.Chksfqy_CheckedChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//--------------------------------------------------------------------------------------------------------
		#region 初始化
		//判断页面状态 action值为0时是插入操作 1是修改操作
		private void webFace(string _action)
		{
			// Action "0" leaves every field editable.
			if(_action=="0")
				return;
			// When editing, only the student number is locked, so the record stays with the same
			// student.
			if(_action=="1")
				txtxh.ReadOnly=true;
			else if(_action=="2")
			{
				// Action "2" is view-only: every record field is read-only and the change type
				// cannot be changed; any other Action value changes nothing.
				txtxh.ReadOnly=true;
				txtydrq.Visible=true;
				txtydrq.ReadOnly=true;
				txttfrq.ReadOnly=true;
				txtydyy.ReadOnly=true;
				txtydwh.ReadOnly=true;		
				dlistyd.Enabled=false;
			}

		}
		#endregion
		/// <summary>
		/// The DataSet itself is bound without a DataMember, so the list reads its first table.
		/// </summary>
		private void BindYD()
		{
			dlistyd.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select ydlbm,ydlb from dm_xjyd");
			dlistyd.DataTextField="ydlb";
			dlistyd.DataValueField="ydlbm";
			dlistyd.DataBind();
		}
		/// <summary>
		/// 绑定修改的记录
		/// </summary>
		/// <param name="id">流水id</param>
		private void GetStudent_YDXX(string id)
		{
			// GetDetails looks up the record by its row id; when it returns null, the record
			// fields stay empty and only the student lookup below runs.
			xj_xjyd xjyd=new xj_xjyd();
			xj_xjydDetails dts;
			dts=xjyd.GetDetails(id);
			if(dts!=null)
			{
				txtxh.Text=dts.xh;
				txtydrq.Text = dts.ydrq;
				txtydyy.Text = dts.ydyy;
				txtydwh.Text = dts.ydwh;
				txttfrq.Text = dts.tfrq; 
				// GetListIndex returns 0 for a code that is not in the list, so an unknown ydm
				// shows as the first change type.
				dlistyd.SelectedIndex=dlistyd.SelectedIndex=GetListIndex(dlistyd,dts.ydm);
				// The layout is applied after the type is selected, because ydqkpd reads
				// dlistyd.SelectedValue.
				ydqkpd();
				// bz holds the drpnx value that cmdAdd_Click stored for type 101.
				PageCtrl.SetDrpValue(drpnx,dts.bz);
				// ydqkpd only shows lblxjnx and drpnx for 101 and hides them for 102, so this
				// block is what hides them for every other loaded type.
				if(dlistyd.SelectedValue=="101")
				{
					lblxjnx.Visible=true;
					drpnx.Visible=true;
				}
				else
				{
					lblxjnx.Visible=false;
					drpnx.Visible=false;
				}

			}
			Hashtable hastable=new Hashtable();
			// The lookup takes the record id, not the student number.
			hastable=DataQueryClass.GetaStudentForYD(id);


			if(hastable["XM"]!=null)
				txtxm.Text = hastable["XM"].ToString();
			// The stored STATUS overrides the radio preset by ydqkpd: "2" checks rdtocd, and any
			// other value, missing included, checks rdtozx.
			if(Convert.ToString(hastable["STATUS"])=="2")
				rdtocd.Checked=true;
			else
				rdtozx.Checked=true;
			// JSXYM "3" checks the box; any other or missing value clears it, matching how
			// cmdAdd_Click writes jsxym.
			if(Convert.ToString(hastable["JSXYM"])=="3")
				chjsxy.Checked=true;
			else
				chjsxy.Checked=false;

		}
		/// <summary>
		/// Scans the items in order and returns the first index whose trimmed value equals the
		/// trimmed sval, for example "102 " against items "001","101","102" gives 2. With no match
		/// it returns 0, which cannot be told apart from a real match at index 0, and sval must not
		/// be null.
		/// </summary>
		private int GetListIndex(DropDownList alist,string sval)
		{
			int index=0;
			for(int i=0;i<alist.Items.Count;i++)
			{
				if(alist.Items[i].Value.Trim()==sval.Trim())
				{
					index=i;
					break;
				}
			}
			return index;
		}
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string i_action="";
			string stxh="";
			string strSql="";
			if(Request.QueryString["Action"]!=null)
				i_action=Request.QueryString["Action"].ToString();
			// stxh stays empty for every type except 101, so bz is written as an empty string for
			// them.
			if(dlistyd.SelectedValue=="101")
				stxh=drpnx.SelectedValue;
			// A non-empty new student number leads to the number-change path; an empty one leads
			// to the plain reinstatement update.
			if(this.txtnewxh.Text!="")//插入新记录
			{
				// ts.IsNull turns a null count into "", so any result other than "0", null
				// included, stops here with a message before anything is written.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",this.txtnewxh.Text)}),"").ToString()!="0")
				{
					PageCtrl.ShowMessage(this,"学号为"+this.txtnewxh.Text+"的学生已经存在");
					return;
				}
				// This branch runs only for type 102 with a current student number; the four
				// values are passed as NVarChar strings to p_xjyd_hfrx.
				if(dlistyd.SelectedValue=="102" && this.txtxh.Text !="")
				{
			
					SqlParameter[] parameter = new SqlParameter[4] ;
					parameter[0] = new SqlParameter("@xh",System.Data.SqlDbType.NVarChar);
					parameter[1] = new SqlParameter("@newxh",System.Data.SqlDbType.NVarChar);
					parameter[2] = new SqlParameter("@nj",System.Data.SqlDbType.NVarChar);
					parameter[3] = new SqlParameter("@rxsj",System.Data.SqlDbType.NVarChar);
					parameter[0].Value=this.txtxh.Text;
					parameter[1].Value=this.txtnewxh.Text;
					parameter[2].Value=this.drpnj.SelectedValue;
					parameter[3].Value=this.txtrxsj.Text;
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xjyd_hfrx",parameter);
				}
			}
			else//回复学生
			{
				// Without a new number, type 102 updates the existing xj row's entry date and
				// grade and sets status to '1'.
				if(dlistyd.SelectedValue=="102" && this.txtxh.Text !="")
				{
					strSql="update xj set rxrq=@rxrq,nj=@nj,status='1' where xh=@xh";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter[]{new SqlParameter("@rxrq",this.txtrxsj.Text),new SqlParameter("@nj",drpnj.SelectedValue),new SqlParameter("@xh",this.txtxh.Text)});
				}

			}
			// These writes run before the Action branch, so an early return below does not undo
			// them. Action "0" inserts, and every other value, empty included, takes the edit
			// path.
			if(i_action == "0")//插入操作
			{
				//检查学生的学号在在校生表中是否存在
				DataTable dt_xh = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT xh FROM xj WHERE xh=@xh",new SqlParameter[]{new SqlParameter("@xh",txtxh.Text.Trim())}).Tables[0];
				if(dt_xh.Rows.Count<1)
				{
					// The alert is written into the response and the method returns without
					// redirecting, so the page renders again with the user's input.
					Response.Write("<script language=javascript>alert('不存在该学号的在校生，请重新输入!');</script>");
					return;
				}
				else
				{

					string _sql="";
					_sql="insert into xj_xjyd(xh,ydm,ydyy,ydwh,ydrq,tfrq,bz) values(@xh,@ydm,@ydyy,@ydwh,@ydrq,@tfrq,@bz)";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,_sql,new SqlParameter[]{
						new SqlParameter("@xh",txtxh.Text.Trim()),new SqlParameter("@ydm",dlistyd.SelectedValue),new SqlParameter("@ydyy",txtydyy.Text),new SqlParameter("@ydwh",txtydwh.Text),
						new SqlParameter("@ydrq",txtydrq.Text),new SqlParameter("@tfrq",txttfrq.Text),new SqlParameter("@bz",stxh)});
					// Only xh is a parameter here; the other values are fixed literals chosen by
					// the controls. For example, rdtocd checked and chjsxy unchecked gives "update
					// xj set xjydbj='1',status='2',jsxym='' where xh=@xh".
					_sql="update  xj set xjydbj='1'";
					if(this.rdtocd.Checked)
						_sql+=",status='2'";
					else
						_sql+=",status='1'";
					if(this.chjsxy.Checked)
						_sql+=",jsxym='3'";
					else
						_sql+=",jsxym=''";
					_sql=_sql+" where xh=@xh";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,_sql,new SqlParameter[]{new SqlParameter("@xh",txtxh.Text.Trim())});
					try
					{
						strSql="";
						// Type 109 moves the student's department and type 110 moves both
						// department and major. The same three parameters serve both statements,
						// and xh is passed untrimmed here, unlike the statements above.
						if(dlistyd.SelectedValue=="109")
						{
							strSql="update xj set yxsh=@yxsh where xh=@xh";
							
						}
						if(dlistyd.SelectedValue=="110")
						{
							strSql="update xj set yxsh=@yxsh,zydm=@zydm where xh=@xh";
						}
						if(strSql!="")
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter[]{new SqlParameter("@yxsh",drpyx.SelectedValue),new SqlParameter("@zydm",drpzy.SelectedValue),new SqlParameter("@xh",txtxh.Text)});
						
					}
					catch
					{
						// On failure the message is shown and the method returns without
						// redirecting; the record insert and status update above stay in place.
						PageCtrl.ShowMessage(this,"保存出错！");
						return;
					}
				}
			}
			else//修改操作
			{
				string i_id="";
				// The record and status updates run only when an id is present; the department or
				// major move below runs either way.
				if(Request.QueryString["id"]!=null)
				{
					i_id=Request.QueryString["id"].ToString();
					string _sql="";
					// The record is matched by id, and its student number is not changed.
					_sql="update xj_xjyd set ydm=@ydm,ydyy=@ydyy,ydwh=@ydwh,ydrq=@ydrq,tfrq=@tfrq,bz=@bz where id=@id";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,_sql,new SqlParameter[]{
						new SqlParameter("@ydm",dlistyd.SelectedValue),new SqlParameter("@ydyy",txtydyy.Text),new SqlParameter("@ydwh",txtydwh.Text),
						new SqlParameter("@ydrq",txtydrq.Text),new SqlParameter("@tfrq",txttfrq.Text),new SqlParameter("@bz",stxh),new SqlParameter("@id",i_id)});
					// The status fields are built the same way as on the insert path, from rdtocd
					// and chjsxy.
					_sql="update  xj set xjydbj='1'";
					if(this.rdtocd.Checked)
						_sql+=",status='2'";
					else
						_sql+=",status='1'";
					if(this.chjsxy.Checked)
						_sql+=",jsxym='3'";
					else
						_sql+=",jsxym=''";
					_sql=_sql+" where xh=@xh";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,_sql,new SqlParameter[]{new SqlParameter("@xh",txtxh.Text.Trim())});
				
				}
				// Applies the same department or major move as the insert path, with the same
				// handling when an error occurs.
				try
				{
					strSql="";
					if(dlistyd.SelectedValue=="109")
					{
						strSql="update xj set yxsh=@yxsh where xh=@xh";
							
					}
					if(dlistyd.SelectedValue=="110")
					{
						strSql="update xj set yxsh=@yxsh,zydm=@zydm where xh=@xh";
					}
					if(strSql!="")
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter[]{new SqlParameter("@yxsh",drpyx.SelectedValue),new SqlParameter("@zydm",drpzy.SelectedValue),new SqlParameter("@xh",txtxh.Text)});
						
				}
				catch
				{
					PageCtrl.ShowMessage(this,"保存出错！");
					return;
				}
			}
			// App_no is passed back to the list page as received, or as "" when it is missing.
			// This redirect is reached only when no branch above returned early.
			string iApp_no=DataQueryClass.IsNull(Request.QueryString["App_no"],"");//所有专业的学生，学生类别
			Response.Redirect("student_yjyd.aspx?App_no="+iApp_no);//退出
		}

		/// <summary>
		/// Runs on a postback in which the student number text has changed. It fills the name from
		/// the student lookup and leaves the previous name in place when XM is missing.
		/// </summary>
		private void txtxh_TextChanged(object sender, System.EventArgs e)
		{
			Hashtable hastable=new Hashtable();
			hastable=DataQueryClass.GetaStudentForAll(this.txtxh.Text);

			if(hastable["XM"]!=null)
				txtxm.Text = hastable["XM"].ToString();
		
		}

		/// <summary>
		/// Leaves the page without saving, keeping App_no for the list page.
		/// </summary>
		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			
			string iApp_no=DataQueryClass.IsNull(Request.QueryString["App_no"],"");//所有专业的学生，学生类别
			Response.Redirect("student_yjyd.aspx?App_no="+iApp_no);//退出
		}

		private void dlistyd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Applies the layout for the newly chosen change type.
			ydqkpd();
		}
		/// <summary>
		/// Maps the selected change-type code to the visible inputs and the preset status radio
		/// button. Types 001 to 015, 103, 105, 107, 204 and 205 preset rdtocd and hide all extras,
		/// while 104, 106, 108 and 201 to 203 preset rdtozx and hide all extras. Only 101, 102, 109
		/// and 110 show additional inputs.
		/// </summary>
		private void ydqkpd()
		{
			string str=this.dlistyd.SelectedValue.ToString();
			switch(str)
			{
				case "001":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "002":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "003":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "004":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "005":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "006":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "007":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "008":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "009":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "010":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "011":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "012":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "013":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "014":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "015":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				// Shows the drpnx selector whose value cmdAdd_Click stores in bz, and presets
				// rdtocd. The row, department, major, grade and re-entry inputs keep whatever
				// visibility they had before.
				case "101":
					this.lblxjnx.Visible=true;
					this.drpnx.Visible=true;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					break;
				// Shows the new-number, grade and re-entry inputs that cmdAdd_Click uses for 102,
				// and presets rdtozx.
				case "102":
					this.txtnewxh.Visible=true;
					this.txthfxh.Visible=true;
					this.tr.Visible=true;
					this.lbltxlr.Visible=true;
					this.lbltxlr.Text="恢复入学年级和时间";
					this.drpnj.Visible=true;	
					this.txtrxsj.Visible=true;
					this.lblxjnx.Visible=false;
					this.drpnx.Visible=false;
					this.drpyx.Visible=false;
					this.drpzy.Visible=false;
					// The checkbox is shown, but txtnewxh stays disabled until
					// Chksfqy_CheckedChanged enables it.
					this.Chksfqy.Visible=true;
					this.rdtozx.Checked=true;
					this.rdtocd.Checked=false;
					
					break;
				case "103":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "104":
					this.rdtozx.Checked=true;
					this.rdtocd.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "105":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "106":
					this.rdtozx.Checked=true;
					this.rdtocd.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "107":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "108":
					this.rdtocd.Checked=false;
					this.rdtozx.Checked=true;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				// Shows only the department list, whose value cmdAdd_Click writes to xj.yxsh for
				// type 109.
				case "109":
					this.tr.Visible=true;
					this.lbltxlr.Visible=true;
					this.lbltxlr.Text="转入的院系";
					this.drpyx.Visible=true;//转入的院系，专业
					this.Chksfqy.Visible=false;
					this.drpzy.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.rdtozx.Checked=true;
					this.rdtocd.Checked=false;
					break;
				// Shows the department and major lists, which cmdAdd_Click writes to xj.yxsh and
				// xj.zydm for type 110.
				case "110":
					this.tr.Visible=true;
					this.lbltxlr.Visible=true;
					this.lbltxlr.Text="转入的专业";
					this.drpyx.Visible=true;//转入的院系，专业
					this.drpzy.Visible=true;
					this.Chksfqy.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
                    // Offers only the majors of students in the selected department who share this
                    // student's xsfl. The ids are built from the first character of xsfl plus
                    // zydm, so xsfl "B1" with zydm "0812" gives "B0812". A later department change
                    // replaces this list with the py_zy query.
                    this.drpzy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from v_zy where id in(select distinct left(xsfl,1)+zydm from xj where yxsh=@yxsh and xsfl=(select xsfl from xj where xh=@xh))", new SqlParameter[]{new SqlParameter("@yxsh", this.drpyx.SelectedValue), new SqlParameter("@xh", this.txtxh.Text.Trim())}).Tables[0];
                    this.drpzy.DataTextField = "zymc";
                    this.drpzy.DataValueField = "zydm";
                    this.drpzy.DataBind();

					this.rdtozx.Checked=true;
					this.rdtocd.Checked=false;
					break;
				case "201":
					this.rdtozx.Checked=true;
					this.rdtocd.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "202":
					this.rdtozx.Checked=true;
					this.rdtocd.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "203":
					this.rdtozx.Checked=true;
					this.rdtocd.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "204":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				case "205":
					this.rdtocd.Checked=true;
					this.rdtozx.Checked=false;
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				// An unknown code hides all extras but leaves both radio buttons as they were.
				default:	
					this.tr.Visible=false;
					this.lbltxlr.Visible=false;
					this.txtrxsj.Visible=false;
					this.drpyx.Visible=false;//转入的院系，专业
					this.drpzy.Visible=false;
					this.drpnj.Visible=false;
					this.txtnewxh.Visible=false;
					this.txthfxh.Visible=false;
					this.Chksfqy.Visible=false;
					break;
				
			}
		}

		/// <summary>
		/// Rebinds the majors from py_zy for the newly selected department, using the same query as
		/// Page_Load, which replaces any list that ydqkpd built for type 110.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_zy where zydm in (select zydm from py_xs_zy where xsbh=@xsbh ) ",new SqlParameter[]{new SqlParameter("@xsbh",drpyx.SelectedValue)}).Tables[0];
			this.drpzy.DataTextField="mc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
		}

		/// <summary>
		/// Checking lets the user type a new student number. Unchecking disables the box and clears
		/// it, so cmdAdd_Click takes the path without a new number.
		/// </summary>
		private void Chksfqy_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.Chksfqy.Checked)
				this.txtnewxh.Enabled=true;
			else
			{
				this.txtnewxh.Enabled=false;
				this.txtnewxh.Text="";
			}
		}

	}
}
