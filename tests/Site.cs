/*
 * Runs the site under test and provides a small browser for it. Site copies src to a temporary
 * folder, starts it with start.sh on port 18080 and waits until it answers. Sql, NewUser and
 * NewProduct then seed that copy's SQLite database through sqlite3, and Dispose stops the server
 * and deletes the folder. Client keeps cookies, follows redirects itself and rebuilds postbacks
 * from the last page's hidden fields. Test classes run one at a time and share one Site through
 * the site collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Store.Tests
{
    /// <summary>Starts the site with start.sh on a copy of src/ that has a database of its own.</summary>
    public class Site : IDisposable
    {
        public const string Root = "http://127.0.0.1:18080";
        static int names;
        readonly string dir = Path.Combine(Path.GetTempPath(), "store-tests-" + Guid.NewGuid().ToString("N"));
        readonly Process server;

        public Site()
        {
            // Climbs up from the test binaries until it finds a folder holding start.sh.
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "start.sh"))) repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            Run("cp", "-rL " + Path.Combine(repo, "src") + " " + dir);
            // Removes the database copied from src, so this run does not reuse its rows.
            File.Delete(Path.Combine(dir, "App_Data/Store.db"));
            server = Process.Start(new ProcessStartInfo("bash", Path.Combine(repo, "start.sh") + " " + dir + " 18080") { UseShellExecute = false });
            for (int i = 0; i < 120; i++)
            {
                // Polls once a second, up to 120 times, until the shop page holds Savebtn; errors
                // while the server is still starting are ignored.
                try { if (new Client().Get("/Store/StoreShop.aspx").Html.Contains("Savebtn")) return; } catch (Exception) { }
                Thread.Sleep(1000);
            }
            throw new Exception("the site did not start");
        }

        public void Dispose()
        {
            // kill sends its default signal; the wait is capped at 10 seconds before the folder is
            // removed.
            Run("kill", server.Id.ToString());
            server.WaitForExit(10000);
            Run("rm", "-rf " + dir);
        }

        /// <summary>Runs SQL on the site's database with sqlite3 and gives its output, trimmed.</summary>
        public string Sql(string sql)
        {
            // The SQL goes in on standard input, so several statements can run. Only the output of
            // statements that print, such as a final SELECT, comes back.
            return Run("sqlite3", Path.Combine(dir, "App_Data/Store.db"), sql).Trim();
        }

        public string NewUser(double purse = 0)
        {
            // The counter is static and incremented atomically, so names stay unique within the
            // process. Every user gets the password pw, which Login relies on.
            string name = "user" + Interlocked.Increment(ref names);
            Sql("INSERT INTO Users (UserName, UserPwd, Purse) VALUES ('" + name + "', 'pw', " + purse + ")");
            return name;
        }

        /// <summary>Adds a product with the given columns and values and gives its id.</summary>
        public string NewProduct(string columns, string values)
        {
            // last_insert_rowid runs in the same sqlite3 session, so it gives the id of this
            // insert.
            return Sql("INSERT INTO UserProduct (" + columns + ") VALUES (" + values + "); SELECT last_insert_rowid();");
        }

        static string Run(string file, string args, string input = null)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // Closing standard input lets the program see the end of its input and exit; output is
            // read fully before waiting.
            p.StandardInput.Write(input ?? "");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>A browser: keeps cookies; a postback sends back the page's hidden fields with the given control values.</summary>
    public class Client
    {
        /// <summary>
        /// The handler does not follow redirects, so Send can follow them itself and re-read the
        /// Location encoding.
        /// </summary>
        readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
        public string Url, Html;

        public Client Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + path));
        }

        public Client Post(params string[] fields)
        {
            var form = new Dictionary<string, string>();
            // Only hidden inputs written as type, name, id and value, in that order, are picked
            // up.
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            // Fields are name/value pairs; a later pair overwrites a hidden field or an earlier
            // pair of the same name.
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(Url), action)) { Content = new FormUrlEncodedContent(form) });
        }

        public Client Login(string name)
        {
            return Get("/User/login.aspx").Post("UserName", name, "UserPwd", "pw", "Login", "登录");
        }

        /// <summary>The text of the element with this id.</summary>
        public string Text(string id)
        {
            // Gives the text up to the first tag after the opening tag, or an empty string when no
            // element matches.
            return Regex.Match(Html, "id=\"" + id + "\"[^>]*>([^<]*)").Groups[1].Value;
        }

        Client Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = http.SendAsync(request).Result;
            // Url is set before a redirect is followed, so after the recursion it holds the last
            // address fetched.
            Url = request.RequestUri.ToString();
            if (response.Headers.Location != null)
            {
                // Mono writes the redirect's address as raw UTF-8, which a browser reads as UTF-8.
                string location = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(response.Headers.Location.OriginalString));
                return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(Url), location)));
            }
            // The body is decoded as UTF-8 whatever the response says.
            Html = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result);
            return this;
        }
    }
}
