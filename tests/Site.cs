/*
 * Stands up the site for the tests and gives them a browser to drive it. Site copies the
 * git-tracked web/ files into a new temp folder, takes a free loopback port, starts run.sh on that
 * folder and port, and polls the login page until it answers; Dispose stops the server and deletes
 * the folder. Browser keeps one cookie jar and the last page it fetched, and each Post rebuilds
 * that page's form from its HTML, so calls must follow the order a user would take through the
 * pages.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace EvreTix.Tests;

/// <summary>The site as ./run.sh serves it, on a scratch copy of the tracked web/ files, at a free port of 127.0.0.1.</summary>
public sealed class Site : IDisposable
{
    /// <summary>
    /// Four directories above the folder the test assembly runs from.
    /// </summary>
    public static readonly string Repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly string Root = Directory.CreateTempSubdirectory("evretix-").FullName;
    public readonly string BaseUrl;
    readonly Process server;

    public Site()
    {
        foreach (string file in Run("git", new[] { "ls-files", "web" }, Repo).Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            // Substring(4) strips the leading "web/" from the tracked path, so web/x lands at
            // Root/x.
            string dst = Path.Combine(Root, file.Substring(4));
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            File.Copy(Path.Combine(Repo, file), dst);
        }
        // Port 0 lets the OS pick a free port; the listener is stopped so the server can bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var start = new ProcessStartInfo("bash", new[] { Path.Combine(Repo, "run.sh"), Root });
        start.Environment["PORT"] = new Uri(BaseUrl).Port.ToString();
        server = Process.Start(start);
        using var http = new HttpClient();
        // Up to 300 tries one second apart; failed connections surface from .Result as
        // AggregateException and are retried, as are non-success answers.
        for (int i = 0; i < 300; i++)
        {
            try
            {
                if (http.GetAsync(BaseUrl + "/ManageSite/Login.aspx").Result.IsSuccessStatusCode) return;
            }
            catch (AggregateException) { }
            Thread.Sleep(1000);
        }
        throw new TimeoutException("the site did not start");
    }

    /// <summary>What sqlite3 prints for a query of the site's database.</summary>
    public string Sql(string query) => Run("sqlite3", new[] { Path.Combine(Root, "App_Data/EvreTix.db"), query }).Trim();

    /// <summary>The NodeID that AddSite wrote into the web.config of a site's folder.</summary>
    public string NodeId(string siteFolder) =>
        Regex.Match(File.ReadAllText(Path.Combine(Root, "Site", siteFolder, "web.config")), "NodeID\" value=\"(\\d+)").Groups[1].Value;

    /// <summary>
    /// Reads all of stdout before waiting for exit; stderr is not captured.
    /// </summary>
    static string Run(string file, string[] args, string dir = "")
    {
        var info = new ProcessStartInfo(file, args) { RedirectStandardOutput = true, WorkingDirectory = dir };
        using Process p = Process.Start(info);
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    public void Dispose()
    {
        // Sends SIGTERM, then waits up to 20 seconds for the server before removing Root.
        Process.Start("kill", "-TERM " + server.Id).WaitForExit();
        server.WaitForExit(20000);
        Directory.Delete(Root, true);
    }
}

/// <summary>A browser's share of a Web Forms page: cookies, and a post of the whole form with the fields changed.</summary>
public sealed class Browser
{
    readonly HttpClient http;
    public string Html = "";
    public Uri Url;

    public Browser(Site site) =>
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(site.BaseUrl) };

    public string Get(string url) => Send(new HttpRequestMessage(HttpMethod.Get, url));

    /// <summary>Posts the current page's form as a browser would, with the given name/value pairs set.</summary>
    public string Post(params string[] fields)
    {
        var form = new Dictionary<string, string>();
        // Keeps named, enabled text, hidden and password inputs, and radios only when checked;
        // other types, such as submit buttons, are sent only when the caller names them.
        foreach (Match tag in Regex.Matches(Html, "<input [^>]*>"))
        {
            var a = Regex.Matches(tag.Value, "(\\w+)=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            if (a.ContainsKey("name") && !a.ContainsKey("disabled") && a["type"] switch { "text" or "hidden" or "password" => true, "radio" => a.ContainsKey("checked"), _ => false })
                form[a["name"]] = a.GetValueOrDefault("value", "");
        }
        // Drops one newline right after the opening tag, as browsers do.
        foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]+)\"[^>]*>\\r?\\n?([^<]*)</textarea>"))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            // Takes the selected option, or else the first one, which is what a browser submits
            // for a list with nothing marked.
            Match option = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            if (!option.Success) option = Regex.Match(m.Groups[2].Value, "<option value=\"([^\"]*)\"");
            if (option.Success) form[m.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
        }
        // Caller pairs overwrite the scraped values; fields must come as name, value, name, value.
        for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        // The form's action is resolved against the current Url, so relative actions post back to
        // the same folder.
        string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = new FormUrlEncodedContent(form) });
    }

    public Browser SignIn(string name, string password)
    {
        Get("/ManageSite/Login.aspx");
        Post("txtAdminName", name, "txtPassword", password, "btnLogin", "x");
        return this;
    }

    /// <summary>The message of the first alert the response writes.</summary>
    public string Alert => Regex.Match(Html, "alert\\('([^']*)'").Groups[1].Value;

    /// <summary>The value the page shows in a text box or hidden field.</summary>
    public string Value(string name) =>
        WebUtility.HtmlDecode(Regex.Match(Html, "<input [^>]*(?:name|id)=\"" + name + "\"[^>]*>").Value is var tag && Regex.Match(tag, "value=\"([^\"]*)\"") is { Success: true } v ? v.Groups[1].Value : "");

    /// <summary>The value of the checked radio button or selected option of a list.</summary>
    public string Selected(string name) => Regex.Match(Html,
        "name=\"" + Regex.Escape(name) + "\" value=\"([^\"]*)\" checked|<select name=\"" + Regex.Escape(name) + "\"[^>]*>(?:(?!</select>).)*?<option selected=\"selected\" value=\"([^\"]*)\"",
        RegexOptions.Singleline) is var m && m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value + m.Groups[2].Value) : "";

    string Send(HttpRequestMessage request)
    {
        using HttpResponseMessage response = http.Send(request);
        // The final request URI after any redirects, which is how tests see a redirect to the
        // login page.
        Url = response.RequestMessage.RequestUri;
        return Html = response.Content.ReadAsStringAsync().Result;
    }
}
