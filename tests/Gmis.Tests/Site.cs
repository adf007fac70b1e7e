using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>Starts the program once for all tests (own ports, a fresh database) with start.sh, stops it at the end.</summary>
public sealed class Site : IDisposable
{
	public const string Root = "http://127.0.0.1:18480/";
	static readonly string Repo = FindRepo();
	readonly string run = Path.Combine(Path.GetTempPath(), "gmis-test-" + Environment.ProcessId);

	public Site()
	{
		var (code, output) = Sh("");
		if (code != 0) { Sh("stop"); throw new Exception("start.sh failed:\n" + output); }	// xunit calls no Dispose when this throws
	}

	public void Dispose()
	{
		Sh("stop");
		Directory.Delete(run, true);
	}

	(int, string) Sh(string arg)
	{
		Directory.CreateDirectory(run);
		var log = Path.Combine(run, "start.log");
		var psi = new ProcessStartInfo("bash", $"-c \"bash start.sh {arg} > '{log}' 2>&1\"") { WorkingDirectory = Repo };
		psi.Environment["GMIS_RUN"] = run;
		psi.Environment["GMIS_HTTP_PORT"] = "18480";
		psi.Environment["GMIS_FCGI_PORT"] = "18481";
		psi.Environment["GMIS_SQL_PORT"] = "18482";
		using var p = Process.Start(psi);
		p.WaitForExit();
		return (p.ExitCode, File.ReadAllText(log));
	}

	/// <summary>Runs SQL (values as parameters @p0, @p1, ...) on the running database.</summary>
	public static void Sql(string sql, params object[] values)
	{
		using var conn = new SqlConnection("Data Source=127.0.0.1,18482;Initial Catalog=gmis;User ID=sa;Password=gmis;Pooling=false");
		conn.Open();
		using var cmd = new SqlCommand(sql, conn);
		for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
		cmd.ExecuteNonQuery();
	}

	static string FindRepo()
	{
		var d = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(d, "start.sh"))) d = Path.GetDirectoryName(d);
		return d;
	}
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

/// <summary>A browser: keeps cookies, follows redirects, posts forms back with their hidden fields.</summary>
public sealed class Browser
{
	readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site.Root) };
	public string Html = "";
	public Uri Url;

	public Browser() => http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) Chrome/156.0");

	/// <summary>The client with the session's cookies, for posts this class does not build (files).</summary>
	public HttpClient Http => http;

	public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

	/// <summary>Posts the current page's form. fields: id (or name) → value; click: a Button's id, an ImageButton's id + ".x", or "$target" for __EVENTTARGET.</summary>
	public string Post(Dictionary<string, string> fields, string click = null)
	{
		var form = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
		{
			string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLower();
			if (name == null || type is "submit" or "image" or "button" || (type is "checkbox" or "radio" && !m.Value.Contains("checked"))) continue;
			form[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
		}
		foreach (Match m in Regex.Matches(Html, @"<select\b[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
		{
			var opt = Regex.Match(m.Groups[1].Value, @"<option[^>]*selected[^>]*>") is { Success: true } s ? s : Regex.Match(m.Groups[1].Value, @"<option[^>]*>");
			if (opt.Success) form[Attr(m.Value, "name")] = WebUtility.HtmlDecode(Attr(opt.Value, "value"));
		}
		foreach (Match m in Regex.Matches(Html, @"<textarea\b[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			form[Attr(m.Value, "name")] = WebUtility.HtmlDecode(m.Groups[1].Value);
		foreach (var f in fields) form[Name(f.Key)] = f.Value;
		if (click?.StartsWith("$") == true) form["__EVENTTARGET"] = Name(click[1..]);
		else if (click?.EndsWith(".x") == true) { var n = Name(click[..^2]); form[n + ".x"] = "5"; form[n + ".y"] = "5"; }
		else if (click != null) form[Name(click)] = Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(Name(click)) + "\"[^>]*>").Value, "value") ?? "";
		var action = WebUtility.HtmlDecode(Attr(Regex.Match(Html, @"<form\b[^>]*>", RegexOptions.IgnoreCase).Value, "action") ?? Url.PathAndQuery);
		return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = new FormUrlEncodedContent(form) });
	}

	/// <summary>Logs in through login.aspx.</summary>
	public string Login(string user, string password)
	{
		Get("login.aspx");
		return Post(new() { ["txtusername"] = user, ["txtpassword"] = password }, "ImageButton1.x");
	}

	string Send(HttpRequestMessage req)
	{
		var resp = http.Send(req);
		Url = resp.RequestMessage.RequestUri;
		Html = resp.Content.ReadAsStringAsync().Result;
		Assert.True(resp.IsSuccessStatusCode, $"{(int)resp.StatusCode} {Url}\n{Html}");
		return Html;
	}

	// a control's id → its form name (ctl00$id, grid$ctl02$id, ...), else the name as given
	string Name(string id) => Regex.Match(Html, "name=\"([^\"]*[$:])?" + Regex.Escape(id) + "\"") is { Success: true } m ? m.Value[6..^1] : id;

	static string Attr(string tag, string name) => Regex.Match(tag, @"\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase) is { Success: true } m ? m.Groups[1].Value : null;
}
