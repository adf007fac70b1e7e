// Stand-in for the Dundas web chart control (a third-party product that can't be had here):
// written from the pages' calls; draws its series (pie, line or columns) with System.Drawing into
// a PNG and renders it as an <img> with a data: URI; the alt text lists the points.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dundas.Charting.WebControl
{
	public class Legend
	{
		bool enabled = true;
		public bool Enabled { get { return enabled; } set { enabled = value; } }
	}

	public class DataPoint
	{
		public string AxisLabel;
		public double YValue;
	}

	public class DataPointCollection : List<DataPoint>
	{
		public void AddXY(object xValue, params object[] yValue)
		{
			DataPoint p = new DataPoint();
			p.AxisLabel = Convert.ToString(xValue);
			// Only the first Y value is kept, and a call with none gives 0; Dundas keeps every Y
			// value of a point in its YValues array.
			p.YValue = yValue.Length == 0 ? 0 : Convert.ToDouble(yValue[0]);
			Add(p);
		}
	}

	public class Series
	{
		DataPointCollection points = new DataPointCollection();
		public Series(string name) { Name = name; }
		public string Name { get; set; }
		/// <summary>"Pie"/"Doughnut", "Line"/"Spline"/"Point", else columns.</summary>
		public string ChartType { get; set; }
		/// <summary>
		/// MarkerImage, ToolTip and LegendToolTip are stored but never drawn or rendered in this
		/// stub, whereas Dundas uses them for marker images and tooltips.
		/// </summary>
		public string MarkerImage { get; set; }
		public string ToolTip { get; set; }
		public string LegendToolTip { get; set; }
		public DataPointCollection Points { get { return points; } }
	}

	public class SeriesCollection : List<Series>
	{
		public Series Add(string name) { Series s = new Series(name); Add(s); return s; }
	}

	public class Chart : System.Web.UI.WebControls.WebControl
	{
		static readonly Color[] palette = { Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.IndianRed, Color.MediumPurple,
			Color.Goldenrod, Color.Teal, Color.HotPink, Color.SlateGray, Color.YellowGreen };
		Legend legend = new Legend();
		SeriesCollection series = new SeriesCollection();

		public Chart() : base(HtmlTextWriterTag.Img) { }
		public string Title { get; set; }
		/// <summary>
		/// ImageUrl is never read here: the src is always an inline data URI, whereas Dundas saves
		/// the chart image to a file at this URL and points the img tag at it.
		/// </summary>
		public string ImageUrl { get; set; }
		public Legend Legend { get { return legend; } }
		public SeriesCollection Series { get { return series; } }

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			int w = Width.IsEmpty ? 400 : (int)Width.Value, h = Height.IsEmpty ? 300 : (int)Height.Value;
			StringBuilder alt = new StringBuilder(Title);
			foreach (Series s in series)
				foreach (DataPoint p in s.Points) alt.Append("; ").Append(p.AxisLabel).Append(": ").Append(p.YValue);
			writer.AddAttribute(HtmlTextWriterAttribute.Src, "data:image/png;base64," + Convert.ToBase64String(Draw(w, h)));
			writer.AddAttribute(HtmlTextWriterAttribute.Alt, alt.ToString());
			writer.AddAttribute(HtmlTextWriterAttribute.Width, w.ToString());
			writer.AddAttribute(HtmlTextWriterAttribute.Height, h.ToString());
			base.AddAttributesToRender(writer);
		}

		byte[] Draw(int w, int h)
		{
			using (Bitmap bmp = new Bitmap(w, h))
			using (Graphics g = Graphics.FromImage(bmp))
			using (Font f = new Font(FontFamily.GenericSansSerif, 8))
			using (StringFormat center = new StringFormat())
			{
				center.Alignment = StringAlignment.Center;
				g.Clear(Color.White);
				g.SmoothingMode = SmoothingMode.AntiAlias;
				int top = 5;
				if (!string.IsNullOrEmpty(Title))
				{
					g.DrawString(Title, f, Brushes.Black, new RectangleF(0, 4, w, 16), center);
					top = 24;
				}
				Series first = series.Count > 0 ? series[0] : null;
				string type = first == null ? "" : (first.ChartType ?? "").ToLower();
				bool pie = type.Contains("pie") || type.Contains("doughnut");
				List<string> names = new List<string>();
				if (first != null)
					if (pie) foreach (DataPoint p in first.Points) names.Add(p.AxisLabel);
					else foreach (Series s in series) names.Add(s.Name);
				int legendW = legend.Enabled && names.Count > 0 ? 110 : 0;
				for (int i = 0; i < names.Count && legendW > 0; i++)
				{
					using (Brush b = new SolidBrush(palette[i % palette.Length])) g.FillRectangle(b, w - legendW, top + i * 14 + 2, 10, 10);
					g.DrawString(names[i], f, Brushes.Black, w - legendW + 13, top + i * 14);
				}
				if (first == null) return Png(bmp);
				if (pie)
				{
					double total = 0;
					foreach (DataPoint p in first.Points) total += Math.Max(p.YValue, 0);
					int d = Math.Max(Math.Min(w - legendW - 20, h - top - 10), 10);
					Rectangle r = new Rectangle((w - legendW - d) / 2, top + (h - top - d) / 2, d, d);
					float a = -90;
					for (int i = 0; i < first.Points.Count && total > 0; i++)
					{
						float sweep = (float)(360 * Math.Max(first.Points[i].YValue, 0) / total);
						using (Brush b = new SolidBrush(palette[i % palette.Length])) g.FillPie(b, r, a, sweep);
						a += sweep;
					}
					if (type.Contains("doughnut")) g.FillEllipse(Brushes.White, r.X + d / 4, r.Y + d / 4, d / 2, d / 2);
					return Png(bmp);
				}
				double max = 0;
				foreach (Series s in series) foreach (DataPoint p in s.Points) max = Math.Max(max, p.YValue);
				if (max <= 0) max = 1;
				Rectangle area = new Rectangle(40, top + 10, Math.Max(w - legendW - 50, 10), Math.Max(h - top - 50, 10));
				g.DrawLine(Pens.Black, area.Left, area.Top, area.Left, area.Bottom);
				g.DrawLine(Pens.Black, area.Left, area.Bottom, area.Right, area.Bottom);
				g.DrawString(max.ToString(), f, Brushes.Black, 2, area.Top - 6);
				g.DrawString("0", f, Brushes.Black, 2, area.Bottom - 6);
				int n = first.Points.Count;
				float slot = area.Width / (float)Math.Max(n, 1), bw = slot * 0.7f / series.Count;
				for (int i = 0; i < n; i++)
					g.DrawString(first.Points[i].AxisLabel, f, Brushes.Black, new RectangleF(area.Left + slot * i, area.Bottom + 2, slot, 28), center);
				for (int k = 0; k < series.Count; k++)
				{
					string t = (series[k].ChartType ?? "").ToLower();
					bool line = t.Contains("line") || t.Contains("point");
					PointF last = PointF.Empty;
					using (Brush b = new SolidBrush(palette[k % palette.Length]))
					using (Pen pen = new Pen(b, 2))
						for (int i = 0; i < series[k].Points.Count; i++)
						{
							double v = series[k].Points[i].YValue;
							float y = area.Bottom - (float)(Math.Max(v, 0) / max * area.Height), x = area.Left + slot * i;
							if (line)
							{
								PointF pt = new PointF(x + slot / 2, y);
								if (i > 0 && !t.Contains("point")) g.DrawLine(pen, last, pt);
								g.FillEllipse(b, pt.X - 3, pt.Y - 3, 6, 6);
								last = pt;
							}
							else
								g.FillRectangle(b, x + slot * 0.15f + k * bw, y, bw, area.Bottom - y);
							g.DrawString(v.ToString(), f, Brushes.Black, new RectangleF(x, y - 14, slot, 14), center);
						}
				}
				return Png(bmp);
			}
		}

		static byte[] Png(Bitmap bmp)
		{
			using (MemoryStream ms = new MemoryStream()) { bmp.Save(ms, ImageFormat.Png); return ms.ToArray(); }
		}
	}
}
