/*
 * Edits the single publish-info record whose type code is "4". On first load, Page_Load fetches
 * that record through GetDetailsLXM and copies its title, unit, dates, rich-text body and
 * attachment into the controls. cmdAdd_Click fetches it again, then updates it when the lookup
 * returns a type code and adds a new record otherwise. Both save paths take the attachment name
 * from UploadFile, which writes the posted file into the UploadFiles folder and returns its bare
 * name, or an empty string when nothing was kept.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class ArticleEditPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.TextBox txtid;
		protected System.Web.UI.WebControls.TextBox txtPublishUnit;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox txtAttachment;
		protected System.Web.UI.WebControls.HyperLink linkAttachment;
		protected System.Web.UI.WebControls.TextBox txtPublishDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox txtDeadline;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.HtmlControls.HtmlInputFile filefj;
		protected HTMLEditor HTMLEditor1;
		/// <summary>
		/// sLXM and sID are plain fields, so they are lost between requests; each handler fills
		/// them again from a fresh lookup.
		/// </summary>
		private string sLXM;
		private string sID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// An empty LXM on the returned details means no type "4" record exists yet, and
				// the controls stay blank.
				LogicLayer.PublishInfoDetails mmxdDetail=_publisthinfo.GetDetailsLXM(ts.IsNull("4","").ToString());
				sLXM=ts.IsNull(mmxdDetail.LXM,"").ToString();
				sID=ts.IsNull(mmxdDetail.ID,"").ToString();
				if(sLXM!="")
				{
					txtTitle.Text=mmxdDetail.BT;
					txtPublishUnit.Text=mmxdDetail.FBDW;
					txtPublishDate.Text=mmxdDetail.FBRQ;
					txtDeadline.Text=mmxdDetail.JZRQ;
					HTMLEditor1.Text=mmxdDetail.XXNR;
					sID=mmxdDetail.ID;
					// The link targets UploadFiles/<name>, the folder UploadFile saves into; with
					// no stored attachment both URL and text are blank.
					linkAttachment.NavigateUrl=mmxdDetail.FJ==""?"":"UploadFiles/"+mmxdDetail.FJ;
					linkAttachment.Text=mmxdDetail.FJ==""?"":"点击查看附件:"+mmxdDetail.FJ;
					txtAttachment.Text=mmxdDetail.FJ;
				}
				// This runs after the fill, so the date box shows today's date even when a stored
				// record was loaded, and that value is what a save writes.
				txtPublishDate.Text=DateTime.Now.ToString("yyyy-MM-dd");
			}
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private Nsoft.Common.Tools ts=new Nsoft.Common.Tools();
		LogicLayer.PublishInfo _publisthinfo=new LogicLayer.PublishInfo();

		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			LogicLayer.PublishInfoDetails publishmodel=new LogicLayer.PublishInfoDetails();
			// The lookup is repeated here because the values Page_Load put in sLXM and sID do not
			// survive the postback.
			LogicLayer.PublishInfoDetails mmxdDetail=_publisthinfo.GetDetailsLXM(ts.IsNull("4","").ToString());
			sLXM=ts.IsNull(mmxdDetail.LXM,"").ToString();
			sID=ts.IsNull(mmxdDetail.ID,"").ToString();
			//判断是否存在标题,存在且保存为修改数据
			if(sLXM!="")
			{
				publishmodel.ID=sID;
				publishmodel.BT=txtTitle.Text;
				publishmodel.LXM="4";
				publishmodel.FBRQ=txtPublishDate.Text;
				publishmodel.JZRQ=txtDeadline.Text;
				publishmodel.FBDW=txtPublishUnit.Text;
				publishmodel.XXNR=HTMLEditor1.Text;
				// UploadFile returns empty when no file was posted or its name was refused; the
				// update then keeps the name held in txtAttachment.
				publishmodel.FJ=this.UploadFile();
				if(publishmodel.FJ=="")
					publishmodel.FJ=txtAttachment.Text;
				try
				{
					_publisthinfo.Update(publishmodel);
				}
				catch(Exception es)
				{
					// A failed save is reported as a browser alert written into the response;
					// nothing is retried.
					Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(es.Message)+"');</script>");
				}
			}
			else
			{
				publishmodel.ID="";
				publishmodel.BT=txtTitle.Text;
				publishmodel.LXM="4";
				publishmodel.FBRQ=txtPublishDate.Text;
				publishmodel.JZRQ=txtDeadline.Text;
				publishmodel.FBDW=txtPublishUnit.Text;
				publishmodel.XXNR=HTMLEditor1.Text;
				publishmodel.FJ=this.UploadFile();
				try
				{
					_publisthinfo.Add(publishmodel);
				}
				catch(Exception ex)
				{
					Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ex.Message)+"');</script>");
				}
			}
		}
		
		/// <summary>
		/// 上传文件
		/// </summary>
		string UploadFile()
		{
			if(filefj.PostedFile.ContentLength>0)
			{
				string filename=filefj.PostedFile.FileName;
				string [] filen= filename.Split('\\','/');
				// Keeps only the text after the last slash or backslash and trims trailing dots
				// and spaces, e.g. "C:\docs\plan.doc. " becomes "plan.doc".
				filename=filen[filen.Length-1].TrimEnd('.',' ');
				string ext=System.IO.Path.GetExtension(filename).ToLower();
				// The extension is lower-cased first, so ".ASPX" matches the list; a refused name
				// returns empty just as if no file had been sent.
				if(filename==""||filename.IndexOf(':')>=0||Array.IndexOf(new string[]{".aspx",".asp",".ashx",".asmx",".ascx",".asax",".axd",".config",".cshtml",".vbhtml",".soap",".rem",".cer",".asa",".shtml",".shtm",".stm",".php",".jsp"},ext)>=0)
					return "";
				
				//文件保存目录路径
				string savePath = "./UploadFiles/";
				// MapPath resolves the relative folder against the page's own directory.
				savePath = Server.MapPath(savePath);
				
				//保存文件，并且写入服务器上自定义储存路径下
				filefj.PostedFile.SaveAs(savePath+"/"+filename);
				return filename;
			}
			else
				return "";
		}
	}
}
