/*
 * Drives a hardware key through the native entry points imported below. Each of the three button
 * handlers calls Find, then Open, then one operation, then Close, and appends one HTML line per
 * step after whatever the InfoBox label already holds. The create handler opens with AUTO_MODE and
 * uid 0 and calls GenUID. The write and read handlers open with UID_MODE and fixed uid and hid
 * values, and use block 0. A non-negative return counts as success, and Open's return value is the
 * handle for the later calls.
 */
using System;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Runtime.InteropServices;

namespace Gmis
{
	/// <summary>
	/// WebForm2 的摘要說明。
	/// </summary>
	/// 
	public class WebForm2 : System.Web.UI.Page
	{
		 //打开方式 
		 public const  int AUTO_MODE   =  0;
		 /// <summary>
		 /// Mode argument for Open: the create handler passes AUTO_MODE with uid 0, while the write
		 /// and read handlers pass UID_MODE with a fixed uid.
		 /// </summary>
		 public const  int HID_MODE    = -1;
		 public const  int UID_MODE    =  1;
		 //使能和不使能寫保護 
		 public const  int ROCKEY2_DISABLE_WRITE_PROTECT  =  0;
		 /// <summary>
		 /// Values for GenUID's isProtect argument; the create handler passes the disable value, 0.
		 /// </summary>
		 public const  int ROCKEY2_ENSABLE_WRITE_PROTECT  =  1;
		 //返回值 
		 public const  int RY2ERR_SUCCESS                     = 0;
		 /// <summary>
		 /// These codes have the top bit set, so read back through the int-typed imports they
		 /// become negative numbers, which is the range every handler reports as a failure.
		 /// </summary>
		 public const uint RY2ERR_NO_SUCH_DEVICE              = 0xA0100001;
		 public const uint RY2ERR_NOT_OPENED_DEVICE           = 0xA0100002;
		 public const uint RY2ERR_WRONG_UID                   = 0xA0100003;
		 public const uint RY2ERR_WRONG_INDEX                 = 0xA0100004;
		 public const uint RY2ERR_TOO_LONG_SEED               = 0xA0100005;
		 public const uint RY2ERR_WRITE_PROTECT               = 0xA0100006;
		 public const uint RY2ERR_OPEN_DEVICE                 = 0xA0100007;
		 public const uint RY2ERR_READ_REPORT                 = 0xA0100008;
		 public const uint RY2ERR_WRITE_REPORT                = 0xA0100009;
		 public const uint RY2ERR_SETUP_DI_GET_DEVICE_INTERFACE_DETAIL = 0xA010000A;
		 public const uint RY2ERR_GET_ATTRIBUTES              = 0xA010000B;
		 public const uint RY2ERR_GET_PREPARSED_DATA          = 0xA010000C;
		 public const uint RY2ERR_GETCAPS                     = 0xA010000D;
		 public const uint RY2ERR_FREE_PREPARSED_DATA         = 0xA010000E;
		 public const uint RY2ERR_FLUSH_QUEUE                 = 0xA010000F;
		 public const uint RY2ERR_SETUP_DI_CLASS_DEVS         = 0xA0100010;
		 public const uint RY2ERR_GET_SERIAL                  = 0xA0100011;
		 public const uint RY2ERR_GET_PRODUCT_STRING          = 0xA0100012;
		 public const uint RY2ERR_TOO_LONG_DEVICE_DETAIL      = 0xA0100013;
		 public const uint RY2ERR_UNKNOWN_DEVICE              = 0xA0100020;
		 public const uint RY2ERR_VERIFY                      = 0xA0100021;
		 public const uint RY2ERR_UNKNOWN_ERROR               = 0xA010FFFF;
		
		protected System.Web.UI.WebControls.Button btnGUID;
		protected System.Web.UI.WebControls.Button btnWrit;
		protected System.Web.UI.WebControls.Label InfoBox;
		protected System.Web.UI.WebControls.Button btnRead;
		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}		
		/// <summary>
		/// Each import binds a C# name to the native export named in EntryPoint, and all six return
		/// an int status.
		/// </summary>
		[DllImport("Rockey2.dll", EntryPoint= "RY2_Find")]
		public static extern int Find();  //搜索加密锁是否存在
		[DllImport("Rockey2.dll", EntryPoint = "RY2_Open")]
		public static extern int Open(int mode,UInt32 uid, ref UInt32 hid);  //加密锁的打开操作
		[DllImport("Rockey2.dll", EntryPoint = "RY2_Close")]
		public static extern int Close(int handle);  //关闭加密锁
		[DllImport("Rockey2.dll", EntryPoint = "RY2_GenUID")]
		public static extern int GenUID(int handle, ref UInt32 uid, char[] seed, int isProtect);  //改变加密数据,使加密锁加密数据和HID同时改变
		/// <summary>
		/// Read writes the block into the StringBuilder passed in, so the caller must size it
		/// first; the read handler gives it a capacity of 512.
		/// </summary>
		[DllImport("Rockey2.dll", EntryPoint = "RY2_Read", SetLastError=true)]
		 public static extern  int Read(int handle, int block_index,System.Text.StringBuilder buffer512);  //读取数据
		
		[DllImport("Rockey2.dll", EntryPoint = "RY2_Write")]
		public static extern int Write(int handle, int block_index, string buffer512);  //写入数据

		#region Web Form 設計工具產生的程式碼
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 該呼叫是 ASP.NET Web 窗體設計工具所需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 設計工具支援所需的方法 - 不要使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
			this.btnWrit.Click += new System.EventHandler(this.btnWrit_Click);
			this.btnGUID.Click += new System.EventHandler(this.btnGUID_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		/// <summary>
		/// 創建加密數據事件處理
		/// </summary>
		private void btnGUID_Click(object sender, System.EventArgs e)
		{
			// A positive Find result is printed as is. Zero or less prints the no-device message,
			// but the handler still goes on to Open.
			int status;
			string s="发现加密设备:  ";
            InfoBox.Text+="<br>";
	        WebForm2 webform=new WebForm2 ();
			status=Find();
		if (status<=0)
            s="错误：系统没有检测到加密设备";
		else
			s=s+status;
		s=s+"<br>";
		InfoBox.Text+=s;
			WebForm2 wf0=new WebForm2 ();
			uint uid=0x00000000;
			uint hid=0;
			status=Open(AUTO_MODE,(uint)uid,ref hid);
			if (status>=0)
			{
            s="打开加密设备成功:  ";
				s=s+hid;
			}
			else
			{
				s="加密设备打开错误，请联系管理员！";
				s=s+status;
				return;
			}
				s=s+"<br>";
				InfoBox.Text+=s;
			// Only a non-negative Open result reaches this point, because the failure branch
			// returns, so this handle is never negative.
			int handle=status;
			System.Char[] seed=new char[64+1];
			seed="12345".ToCharArray();
			// GenUID gets the seed characters and writes the new uid back through ref, and the
			// success message prints it. On failure the message carries the status code instead.
			status=GenUID(handle,ref uid,seed,ROCKEY2_DISABLE_WRITE_PROTECT);
			if (status>=0)
            {
              s="创建加密数据成功！: ";
			   s=s+uid;
            }
            else
            {
              s="创建加密数据错误，请检查设备！";
			  s=s+status;
            }
				s=s+"<br>";
				InfoBox.Text+=s;
			WebForm2 wf1=new WebForm2 ();
            // Close's result is not checked, and the notice after it is added whatever Close
            // returns.
            status=Close (handle);
            s="[加密锁的加密数据己经创建，加密识别标志会一起改变，必须拔出加密锁再重新插入] ";
            s=s+"<br>";
            InfoBox.Text+=s;
		}

		private void btnWrit_Click(object sender, System.EventArgs e)
		{
			int status;
            string s="发现加密设备:  ";
            InfoBox.Text+="<br>";
			WebForm2 wf0=new WebForm2 ();
			status=Find();
            if (status<=0)
                s="错误：系统没有检测到加密设备 ";
            else
                s=s+status;
        s=s+"<br>";
        InfoBox.Text+=s;
			WebForm2 wf1=new WebForm2 ();
			// Open runs in UID_MODE with these fixed values. Unlike the create handler, a failed
			// open does not return here, so Write and Close still run.
			uint hid=0x6EE4A058;
            uint uid=0x2AA426F3;
			status=Open(UID_MODE,uid,ref hid);

            if (status>=0)
            {
              s="打开加密设备成功:uid:  ";
              s=s+uid;
            }
			else
				s="加密设备打开错误，请联系管理员！";
		s=s+"<br>";
		InfoBox.Text+=s;
			//当加密锁加密数据没有创建成功是，不能进行读写操作
			int handle=status;
			int index=0;
			string buffer="helloworld";
			WebForm2 wf2=new WebForm2 ();
			// Writes the string to block 0. Success echoes the written text, and failure appends
			// the status code.
			status=Write (handle,index,buffer);
			if (status>=0)
            {
              s="写入数据成功:  ";
     		  s=s+buffer;
            }
            else
            {
              s="写入数据失败";
			  s=s+status;
            }
				s=s+"<br>";
			InfoBox.Text+=s;
WebForm2 wf3=new WebForm2 ();
status=Close(0);
s="<br>";
InfoBox.Text+=s;
		
			}


		private void btnRead_Click(object sender, System.EventArgs e)
		{
			int status;
			string s="发现加密设备:  ";
			InfoBox.Text+="<br>";
			WebForm2 wf0=new WebForm2 ();
			status=Find();
			if (status<=0)
				s="错误：系统没有检测到加密设备: ";
			else
				s=s+status;
			s=s+"<br>";
			InfoBox.Text+=s;

			WebForm2 wf1=new WebForm2 ();
			uint hid=0x6EE4A058;
			uint uid=0x2AA426F3;
			status=Open(UID_MODE,uid,ref hid);
			if (status>=0)
			{
                s="打开加密设备成功 HID:  ";
   			    s=s+hid;
                s="打开加密设备成功:UID:  ";
                s=s+uid;
			}
			else
			{
				s="加密设备打开错误，请联系管理员！";
				s=s+status;
			}
			s=s+"<BR>";
            InfoBox.Text+=s;
			int handle=status;
			// Receive buffer for Read. On success its contents are concatenated into the message.
			StringBuilder buffer=new StringBuilder("",512);
			int index=0;
			WebForm2 wf2=new WebForm2 ();
			status=Read(handle,index,buffer);
			if (status>=0)
            {
              s="读取数据成功！:  ";
    		  s=s+buffer;
            }
            else
            {
              s="读取数据失败！";
			  s=s+status;
            }
			s=s+"<br>";
			InfoBox.Text+=s;
WebForm2 wf3=new WebForm2 ();
status=Close(0);
s="<br>";
InfoBox.Text+=s;
	}		
	#endregion
	}
}
