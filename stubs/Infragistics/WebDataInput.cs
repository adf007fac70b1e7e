// Stand-in for the Infragistics WebDataInput editors (a third-party product that can't be had here):
// written from the pages' calls; each renders a text <input> that posts back and parses its value.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.WebDataInput
{
	public abstract class WebEditBase : WebControl, IPostBackDataHandler
	{
		protected WebEditBase() : base(HtmlTextWriterTag.Input) { }

		public abstract string Text { get; set; }
		public bool ReadOnly { get { return ViewState["ro"] != null; } set { ViewState["ro"] = value ? (object)true : null; } }

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
			if (ReadOnly) writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
			base.AddAttributesToRender(writer);
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string s = postCollection[postDataKey];
			if (s != null && Enabled && !ReadOnly) Text = s;
			return false;
		}

		public void RaisePostDataChangedEvent() { }
	}

	/// <summary>A date box: Value is a DateTime, or null when empty.</summary>
	[ValidationProperty("Text")]
	public class WebDateTimeEdit : WebEditBase
	{
		static readonly string[] formats = { "yyyyMMdd", "yyyy.MM.dd", "yyyy.M.d", "yyyyMM", "yyyy-MM", "yyyy.MM" };

		/// <summary>Format of Text and of the box, "yyyy-MM-dd" unless the view says otherwise.</summary>
		public string EditModeFormat { get { return (string)ViewState["f"] ?? "yyyy-MM-dd"; } set { ViewState["f"] = value; } }

		public object Value
		{
			get { return ViewState["v"]; }
			set { ViewState["v"] = value == null || value is DBNull ? null : (object)Convert.ToDateTime(value); }
		}

		/// <summary>The date, DateTime.MinValue when empty.</summary>
		public DateTime Date
		{
			get { object v = Value; return v == null ? DateTime.MinValue : (DateTime)v; }
			set { Value = value; }
		}

		public override string Text
		{
			get { object v = Value; return v == null ? "" : ((DateTime)v).ToString(EditModeFormat, CultureInfo.InvariantCulture); }
			set { Value = Parse(value); }
		}

		static object Parse(string s)
		{
			DateTime d;
			s = (s ?? "").Trim();
			if (s.Length == 0) return null;
			if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
				|| DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
				|| DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
				return d;
			return null;
		}
	}

	/// <summary>A number box: Text as typed, ValueDecimal its value (0 when empty or not a number).</summary>
	public class WebNumericEdit : WebEditBase
	{
		public override string Text { get { return (string)ViewState["t"] ?? ""; } set { ViewState["t"] = value == null ? null : value.Trim(); } }

		public decimal ValueDecimal
		{
			get { decimal d; return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0m; }
			set { Text = value.ToString(CultureInfo.InvariantCulture); }
		}
	}
}
