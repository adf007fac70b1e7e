/*
 * Serves a PNG showing a random 4- or 5-character code drawn from 0-9 and A-Z. It stores the
 * code's lowercase form in Session["checkcode"] so CheckCode can compare it with input later. The
 * text is drawn on a white bitmap sized to fit, covered with random coloured pixels, shifted along
 * a sine wave by TwistImage and written to the response.
 */
namespace Gmis.DesignatedCourses
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Security.Cryptography;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;
	using GmisData;

	public class checkimage : System.Web.UI.Page
	{		
		private void Page_Load(object sender, System.EventArgs e)
		{	
			Random random =new Random();
			// NextSecure(2) returns 0 or 1, so the length is 4 or 5.
			int length=4+NextSecure(2);
			
			char[] chars="0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
			StringBuilder sb=new StringBuilder();
			for(int i=0;i<length;i++)
				sb.Append(chars[NextSecure(chars.Length)]);
			string checkCode=sb.ToString();
			HttpContext.Current.Session["checkcode"]=checkCode.ToLower();
			Size sz=Size.Empty;
			Font font1=new Font("Times New Roman",20);
			// A throwaway 10x10 bitmap provides a Graphics for measuring. The real image adds 8
			// pixels to each measured dimension.
			using(Bitmap bmp=new Bitmap(10,10))
			using(Graphics g=Graphics.FromImage(bmp))
			{
				SizeF sf=g.MeasureString(checkCode,font1,10000);
				sz.Width=(int)sf.Width+8;
				sz.Height=(int)sf.Height+8;
			}
			using(Bitmap bmp=new Bitmap(sz.Width,sz.Height))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				using(StringFormat sf=new StringFormat())
				{
					sf.Alignment=StringAlignment.Near;
					sf.LineAlignment=StringAlignment.Center;
					sf.FormatFlags = StringFormatFlags.NoWrap;
					g.DrawString(checkCode,font1,Brushes.Black,new RectangleF(0,0,sz.Width,sz.Height),sf);
				}
				// Noise covers 30 percent of the pixel count, so a 90 by 38 image gets 1026 random
				// pixels, some possibly at the same position.
				int noisynum=sz.Width*sz.Height*30/100;
				for(int i=0;i<noisynum;i++)
				{
					int x=random.Next(sz.Width);
					int y=random.Next(sz.Height);
					int R=random.Next(255);
					int G=random.Next(255);
					int B=random.Next(255);
					Color clr=Color.FromArgb(R,G,B);
					bmp.SetPixel(x,y,clr);
				}
				MemoryStream ms=new MemoryStream();
				TwistImage(bmp,true,3,4).Save(ms, ImageFormat.Png);
				Response.ContentType = "image/png";
				ms.WriteTo(Response.OutputStream);
				ms.Close();
			}
			font1.Dispose();
		}

		private static int NextSecure(int maxValue)
		{
			byte[] bytes=new byte[4];
			using(RNGCryptoServiceProvider rng=new RNGCryptoServiceProvider())
			{
				rng.GetBytes(bytes);
			}
			// Four random bytes read as an unsigned int and taken modulo maxValue give 0 to
			// maxValue-1. maxValue must be positive.
			return (int)(BitConverter.ToUInt32(bytes,0)%(uint)maxValue);
		}
		
		public static bool CheckCode(string text)
		{
			string code=HttpContext.Current.Session["checkcode"] as string;
			// The comparison is exact against the stored lowercase code, so the input must already
			// be lowercase to match.
			return (text==code);
		}

		// GDI+实现图片正弦扭曲特效
		public Bitmap TwistImage(Bitmap srcBmp, bool bXDir, double dMultValue, double dPhase)
		{
			System.Drawing.Bitmap destBmp = new Bitmap(srcBmp.Width, srcBmp.Height);
			Graphics graph = Graphics.FromImage(destBmp);
			graph.FillRectangle(new SolidBrush(Color.White), 0, 0, destBmp.Width, destBmp.Height);
			graph.Dispose();

			double dBaseAxisLen = bXDir ? (double) destBmp.Height : (double) destBmp.Width; 
			 
			for(int i = 0; i < destBmp.Width; i++)
			{
				for(int j = 0; j < destBmp.Height; j++)
				{
					double dx = 0;
					// With bXDir true, row j gets the angle 2π·j/height plus dPhase. With phase 4,
					// row 0 has sin(4)≈-0.76, which times 3 truncates to -2, so its pixels move
					// two columns left.
					dx = bXDir ? (System.Math.PI * 2) * (double) j / dBaseAxisLen : (System.Math.PI * 2) * (double) i / dBaseAxisLen;
					dx += dPhase;
					double dy ;
					dy = System.Math.Sin(dx); 

					int nOldX = 0, nOldY = 0;
					nOldX = bXDir ? i + (int)(dy * dMultValue) : i; 
					nOldY = bXDir ? j : j + (int)(dy * dMultValue);

					Color color = srcBmp.GetPixel(i, j);
					// Pixels shifted past an edge are dropped, and the white fill shows there
					// instead.
					if(nOldX >=0 && nOldX < destBmp.Width
						&& nOldY >= 0 && nOldY < destBmp.Height
						)
					{
						destBmp.SetPixel(nOldX, nOldY, color); 
					} 
				}
			}

			return destBmp; 
		}

		#region Web Form 设计器生成的代码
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
