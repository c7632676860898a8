/*
 * SiteFixture runs start.sh once for the collection named site, pointing it at a new temporary
 * folder and database. It waits until the admin frame answers and kills the process tree when the
 * tests finish. Scalar reads that same database directly. Browser plays a visitor with its own
 * cookie jar: it follows redirects and rebuilds form fields from each page's HTML, so Post can
 * send the form back with changed values and the clicked button.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Starts the site as start.sh does, on a fresh database, once for all the tests.</summary>
public sealed class SiteFixture : IDisposable
{
	public const string Root = "http://127.0.0.1:8080/";
	/// <summary>
	/// Kept static so Scalar can reach the file; the constructor sets it, so Scalar works only once
	/// the fixture has started.
	/// </summary>
	static string database;
	readonly Process process;

	/// <summary>One value read straight from the site's database, for what no page shows.</summary>
	public static object Scalar(string sql, params (string name, object value)[] parameters)
	{
		using Microsoft.Data.Sqlite.SqliteConnection db = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + database);
		db.Open();
		using Microsoft.Data.Sqlite.SqliteCommand command = db.CreateCommand();
		command.CommandText = sql;
		foreach ((string name, object value) in parameters) command.Parameters.AddWithValue(name, value);
		return command.ExecuteScalar();
	}

	public SiteFixture()
	{
		// Climbs from the test binaries to the folder holding start.sh; if none exists,
		// GetDirectoryName ends at null and Path.Combine throws.
		string top = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(top, "start.sh"))) top = Path.GetDirectoryName(top);
		string run = Path.Combine(Path.GetTempPath(), "b2bsite-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(run);
		ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(top, "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
		start.Environment["B2B_RUN"] = run;
		start.Environment["B2B_DB"] = database = Path.Combine(run, "B2Bsite.db");
		process = Process.Start(start);
		// The output is read and discarded so the child process does not block on full pipes.
		process.OutputDataReceived += (s, e) => { };
		process.ErrorDataReceived += (s, e) => { };
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
		using HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
		// Polls once a second. A failed request is swallowed only until four minutes have passed
		// and then propagates; an answer with a non-success status just waits another second.
		for (DateTime end = DateTime.Now.AddMinutes(4); ; Thread.Sleep(1000))
		{
			if (process.HasExited) throw new Exception("start.sh stopped with " + process.ExitCode);
			try
			{
				if (http.GetAsync(Root + "admin/PType_frame.aspx").Result.IsSuccessStatusCode) break;
			}
			catch (Exception) when (DateTime.Now < end) { }
		}
	}

	public void Dispose()
	{
		// Kill(true) ends the whole tree that start.sh launched, not only bash.
		process.Kill(true);
		process.WaitForExit();
	}
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

/// <summary>A visitor with a browser: keeps the session cookie, posts forms back with their fields.</summary>
public class Browser
{
	/// <summary>
	/// Each Browser has its own cookie container and so its own session.
	/// </summary>
	readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(2) };
	public string Html = "";
	public Uri Url = new Uri(SiteFixture.Root);
	public byte[] Body;
	public string ContentType;

	public string Get(string path)
	{
		// The path is resolved against the current Url: after /admin/PType_alter.aspx, "x.aspx"
		// means /admin/x.aspx.
		return Read(http.GetAsync(new Uri(Url, path)).Result);
	}

	public static Browser SignedIn(string user)
	{
		Browser browser = new Browser();
		browser.Get(SiteFixture.Root + "User_login.aspx");
		browser.Post("btnLogin", ("txtUserName", user), ("txtPassword", "123456"));
		Assert.Contains("欢迎您，" + user, browser.Html);
		return browser;
	}

	/// <summary>Posts the page's form as a browser would, with the clicked button and the given values.</summary>
	public string Post(string button, params (string name, string value)[] values)
	{
		return Post(button, null, values);
	}

	public string Post(string button, (string field, string file, byte[] data)? upload, params (string name, string value)[] values)
	{
		List<(string name, string value)> fields = Fields();
		foreach ((string name, string value) in values)
		{
			// A given value replaces every field of that name read from the page, rather than
			// being added beside it.
			fields.RemoveAll(f => f.name == name);
			fields.Add((name, value));
		}
		// The clicked button is sent with its value attribute, or with x when the page has no such
		// input or the input has no value.
		if (button != null) fields.Add((button, Attribute(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*>").Value, "value") ?? "x"));
		HttpContent content;
		// Multipart is used when a file is uploaded or the page declares multipart/form-data.
		// Every file input is then sent, empty unless it is the one named in upload.
		if (upload == null && !Html.Contains("multipart/form-data")) content = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.name, f.value)));
		else
		{
			MultipartFormDataContent multipart = new MultipartFormDataContent();
			foreach ((string name, string value) in fields) multipart.Add(new StringContent(value, Encoding.UTF8), Quote(name));
			foreach (Match file in Regex.Matches(Html, "<input[^>]*type=\"file\"[^>]*>", RegexOptions.IgnoreCase))
			{
				string name = Attribute(file.Value, "name");
				ByteArrayContent data = new ByteArrayContent(upload != null && upload.Value.field == name ? upload.Value.data : new byte[0]);
				data.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
				multipart.Add(data, Quote(name), Quote(upload != null && upload.Value.field == name ? upload.Value.file : ""));
			}
			content = multipart;
		}
		// Posts to the first form's action, HTML-decoded and resolved against the current page;
		// with no action it posts to the current URL.
		string action = WebUtility.HtmlDecode(Attribute(Regex.Match(Html, "<form[^>]*>", RegexOptions.IgnoreCase).Value, "action") ?? "");
		return Read(http.PostAsync(new Uri(Url, action), content).Result);
	}

	/// <summary>The name of the button with this text in the grid row whose first cell is firstCell.</summary>
	public string RowButton(string firstCell, string text)
	{
		Match row = Regex.Match(Html, "<td>" + firstCell + "</td>(?:(?!</tr>).)*?name=\"([^\"]+)\" value=\"" + text + "\"", RegexOptions.Singleline);
		Assert.True(row.Success, "no " + text + " for " + firstCell + " in\n" + Html);
		return row.Groups[1].Value;
	}

	static string Quote(string s) => "\"" + s + "\"";

	string Read(HttpResponseMessage response)
	{
		// RequestMessage carries the address reached after redirects, so Url names the page
		// actually shown.
		Url = response.RequestMessage.RequestUri;
		Body = response.Content.ReadAsByteArrayAsync().Result;
		ContentType = response.Content.Headers.ContentType?.MediaType;
		Html = Encoding.UTF8.GetString(Body);
		// Every response must succeed; the failure message holds the URL, the status and the body.
		Assert.True(response.IsSuccessStatusCode, Url + " " + (int)response.StatusCode + "\n" + Html);
		return Html;
	}

	/// <summary>What the browser would send of the first form: inputs, checked boxes, selected options, text areas.</summary>
	List<(string name, string value)> Fields()
	{
		List<(string, string)> fields = new List<(string, string)>();
		foreach (Match input in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
		{
			string type = (Attribute(input.Value, "type") ?? "text").ToLowerInvariant(), name = Attribute(input.Value, "name");
			if (name == null || type == "submit" || type == "button" || type == "file" || type == "image" || type == "reset") continue;
			// Unchecked radios and checkboxes are left out, as a browser does; the word checked is
			// looked for anywhere in the tag.
			if ((type == "radio" || type == "checkbox") && !Regex.IsMatch(input.Value, "checked", RegexOptions.IgnoreCase)) continue;
			fields.Add((name, WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? (type == "radio" || type == "checkbox" ? "on" : ""))));
		}
		foreach (Match select in Regex.Matches(Html, "<select[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
		{
			MatchCollection options = Regex.Matches(select.Groups[1].Value, "<option[^>]*>", RegexOptions.IgnoreCase);
			// A select with no selected option sends its first option, unless it has size or
			// multiple, in which case nothing is sent.
			Match chosen = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? (Regex.IsMatch(select.Value, "<select[^>]*(size|multiple)", RegexOptions.IgnoreCase) ? null : options.FirstOrDefault());
			if (chosen != null) fields.Add((Attribute(select.Value, "name"), WebUtility.HtmlDecode(Attribute(chosen.Value, "value"))));
		}
		foreach (Match area in Regex.Matches(Html, "<textarea[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			fields.Add((Attribute(area.Value, "name"), WebUtility.HtmlDecode(area.Groups[1].Value)));
		return fields;
	}

	static string Attribute(string tag, string name)
	{
		// Accepts double-quoted, single-quoted or bare values. The leading whitespace keeps, for
		// example, data-name from matching name.
		Match m = Regex.Match(tag, "\\s" + name + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.IgnoreCase);
		return !m.Success ? null : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
	}
}
