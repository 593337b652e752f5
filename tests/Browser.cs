using System.Net;
using System.Text.RegularExpressions;
using Npgsql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DMS.Tests
{
    /// <summary>
    /// Uses the running site as a browser does: keeps the session cookie, and posts a page back with
    /// its hidden fields, the form's values and the name of the pressed button.
    /// </summary>
    public class Browser
    {
        static readonly string Site = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/";
        readonly HttpClient client = new HttpClient();
        string url = Site;

        public string Html { get; private set; } = "";

        public string Get(string page)
        {
            return Send(client.GetAsync(Site + page));
        }

        /// <summary>Posts the form back; button is the pressed button's name, values override the form's.</summary>
        public string Post(string? button, params (string Name, string Value)[] values)
        {
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
            {
                string? name = Attr(input.Value, "name");
                if (name != null && (Attr(input.Value, "type") != "submit" || name == button) && Attr(input.Value, "disabled") == null)
                    form[name] = Attr(input.Value, "value") ?? "";
            }
            foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
                form[select.Groups[1].Value] = Selected(select.Groups[1].Value);
            foreach (var (name, value) in values)
                form[name] = value;
            return Send(client.PostAsync(url, new FormUrlEncodedContent(form)));
        }

        string Send(Task<HttpResponseMessage> request)
        {
            HttpResponseMessage response = request.Result;
            response.EnsureSuccessStatusCode();
            url = response.RequestMessage!.RequestUri!.ToString();
            return Html = response.Content.ReadAsStringAsync().Result;
        }

        static string? Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The tag whose id is given, with everything up to its closing tag.</summary>
        public string Element(string id)
        {
            return Regex.Match(Html, "<(\\w+)[^>]* id=\"" + id + "\"[^>]*?(/>|>.*?</\\1>)", RegexOptions.Singleline).Value;
        }

        public string? Value(string id) => Attr(Element(id), "value");

        public string Text(string id) => Plain(Element(id));

        public static string Plain(string html) => WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")).Trim();

        /// <summary>The inner HTML of each data cell, row by row, of the grid whose id is given.</summary>
        public List<string[]> Rows(string id) =>
            Regex.Matches(Element(id), "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)
                .Select(row => Regex.Matches(row.Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline).Select(cell => cell.Groups[1].Value).ToArray())
                .Where(cells => cells.Length > 0).ToList();

        /// <summary>The value of the list's selected option, or of its first when none is marked.</summary>
        public string Selected(string id)
        {
            MatchCollection options = Regex.Matches(Element(id), "<option (selected=\"selected\" )?value=\"([^\"]*)\"");
            return (options.FirstOrDefault(o => o.Groups[1].Success) ?? options.First()).Groups[2].Value;
        }

        public List<string> Options(string id) =>
            Regex.Matches(Element(id), "<option[^>]*>([^<]*)</option>").Select(o => WebUtility.HtmlDecode(o.Groups[1].Value)).ToList();

        public List<string> Alerts() =>
            Regex.Matches(Html, "alert\\('([^']*)'").Select(a => a.Groups[1].Value).ToList();

        /// <summary>Saves a deal through Deal.aspx as a browser does: one instruction for its counterparty, then Accept.</summary>
        public static Browser SaveDeal(string cpid, string buyAmount = "100.50", string sellAmount = "90.25")
        {
            var page = new Browser();
            page.Get("Deal.aspx");
            page.Post("btnAdd", ("ddlPayee", cpid));
            page.Post("btnAccept", ("ddlName", cpid), ("ddlSCCY", "USD"), ("txtAmt", buyAmount), ("txtSAmt", sellAmount), ("txtDAmt", "10"));
            return page;
        }

        /// <summary>Runs SQL against the site's database and returns the rows it gives.</summary>
        public static List<object[]> Db(string sql, params object[] values)
        {
            using var con = new NpgsqlConnection("Host=127.0.0.1;Database=dms;Username=dms;Password=dms");
            con.Open();
            using var cmd = new NpgsqlCommand(sql, con);
            foreach (object value in values)
                cmd.Parameters.Add(new NpgsqlParameter { Value = value });
            using NpgsqlDataReader reader = cmd.ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            return rows;
        }
    }
}
