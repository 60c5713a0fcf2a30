/*
 * Integration tests that start the site by running its start.sh under bash on a free loopback port
 * and then drive the partners page over HTTP. Site is a class fixture, so one server process is
 * shared by every test in PartnersPageTests and killed when the fixture is disposed. Each test
 * fetches the page, posts its hidden fields back with a chosen list value to act like a postback,
 * and reads the results from element ids and table rows with regular expressions. Choose needs a
 * page that was already fetched, because it resends that page's hidden state.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace Task_Financial.Tests;

/// <summary>Starts the site once with the project's own start.sh on a free loopback port.</summary>
public sealed class Site : IDisposable
{
    private readonly Process process;
    public readonly HttpClient Client;

    public Site()
    {
        // Walks up from the test output folder until it reaches a folder that holds start.sh.
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "start.sh"))) root = Path.GetDirectoryName(root)!;
        // Binding to port 0 makes the OS pick a free port; the listener is stopped so that the
        // site can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var start = new ProcessStartInfo("bash", Path.Combine(root, "start.sh"));
        start.Environment["PORT"] = port.ToString();
        process = Process.Start(start)!;
        Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/"), Timeout = TimeSpan.FromMinutes(1) };
        // 120 tries with 500 ms pauses come to about one minute, plus request time; the first
        // success status ends the constructor.
        for (var tries = 0; tries < 120; tries++)
        {
            // A refused connection reaches .Result wrapped in an AggregateException, which is
            // ignored so that polling goes on.
            try
            {
                if (Client.GetAsync("").Result.IsSuccessStatusCode) return;
            }
            catch (AggregateException) { }
            Thread.Sleep(500);
        }
        // A constructor that throws yields no object to dispose, so the child process is stopped
        // here.
        Dispose();
        throw new InvalidOperationException("start.sh did not serve the page within a minute");
    }

    public void Dispose()
    {
        // Sends the default signal to the bash process, then waits up to 10 s for it to exit.
        Process.Start("kill", process.Id.ToString())!.WaitForExit();
        process.WaitForExit(10000);
    }
}

public class PartnersPageTests : IClassFixture<Site>
{
    private readonly HttpClient client;

    public PartnersPageTests(Site site) => client = site.Client;

    private string Open() => client.GetStringAsync("").Result;

    /// <summary>Posts the form back as the list's AutoPostBack does, with the chosen value.</summary>
    private string Choose(string page, string value)
    {
        // Collects every hidden input, such as the view state, with its value decoded; the pattern
        // needs name to come before value in the tag.
        var fields = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\"[^>]* value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        // __EVENTTARGET names the list, so the server handles the post as that list's change.
        fields["__EVENTTARGET"] = "ddl_DPartners";
        fields["ddl_DPartners"] = value;
        var response = client.PostAsync("", new FormUrlEncodedContent(fields)).Result;
        return response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// Returns the text up to the first '&lt;' after the id, or an empty string when the id is not
    /// found.
    /// </summary>
    private static string Cell(string page, string id) =>
        Regex.Match(page, $"id=\"{id}\">([^<]*)<").Groups[1].Value;

    /// <summary>The data rows of a table, each as its cells' texts joined by '|'.</summary>
    private static List<string> Rows(string page, string table)
    {
        var body = Regex.Match(page, $"<table id=\"{table}\">(.*?)</table>", RegexOptions.Singleline).Groups[1].Value;
        // Only rows that begin with <tr><td> match, so header rows are skipped;
        // "<tr><td>1</td><td>A</td></tr>" becomes "1|A".
        return Regex.Matches(body, "<tr><td>(.*?)</td></tr>").Select(m => Regex.Replace(m.Groups[1].Value, "</td><td>", "|")).ToList();
    }

    [Fact]
    public void OpeningThePageListsEveryPartner()
    {
        var page = Open();
        var options = Regex.Matches(page, "<option[^>]* value=\"([^\"]+)\">([^<]*)</option>");
        // 40 options are the "0" placeholder plus the 39 partners listed in the table.
        Assert.Equal(40, options.Count);
        Assert.Equal("0", options[0].Groups[1].Value);
        Assert.Contains(options, o => o.Groups[1].Value == "111" && o.Groups[2].Value == "Partner-111");
        var partners = Rows(page, "partners");
        Assert.Equal(39, partners.Count);
        Assert.Contains("1|Partner-1|0|10", partners);
        Assert.Contains("23|Partner-23|2|5", partners);
        Assert.Contains("111|Partner-111|11|2.5", partners);
    }

    [Fact]
    public void ChoosingAPartnerShowsItsFiguresAndChildren()
    {
        var page = Choose(Open(), "1");
        Assert.Equal(new[] { "30", "60", "90" }, Rows(page, "items").Select(r => r.Split('|')[2]));
        // 30+60+90=180; 10% of that is 18; three children at 300 make 900, earning 45; totals are
        // 180+900=1080 and 18+45=63.
        Assert.Equal(new[] { "180", "10%", "18", "900", "45", "1080", "63" }, Figures(page));
        Assert.Equal(new[] { "Partner-11|300|10.5", "Partner-12|300|10.5", "Partner-13|300|10.5" }, Rows(page, "children"));
        Assert.Equal(("900", "31.5"), (Cell(page, "txt_ChildrensPrice"), Cell(page, "txt_ChildrensEarnings")));

        var leaf = Choose(page, "111");
        Assert.Equal(new[] { "10", "20", "30" }, Rows(leaf, "items").Select(r => r.Split('|')[2]));
        // 10+20+30=60 at 2.5% gives 1.5; with no children the team figures are 0, so the totals
        // equal its own.
        Assert.Equal(new[] { "60", "2.5%", "1.5", "0", "0", "60", "1.5" }, Figures(leaf));
        Assert.Empty(Rows(leaf, "children"));
        Assert.Equal(("0", "0"), (Cell(leaf, "txt_ChildrensPrice"), Cell(leaf, "txt_ChildrensEarnings")));
    }

    [Fact]
    public void ChoosingNoPartnerClearsTheTables()
    {
        // Partner 11 is chosen first, so the clearing is checked on a page that had data, while
        // the partner list stays full.
        var page = Choose(Choose(Open(), "11"), "0");
        Assert.Empty(Rows(page, "items"));
        Assert.Empty(Rows(page, "children"));
        Assert.Equal(39, Rows(page, "partners").Count);
    }

    /// <summary>
    /// The order of these ids sets the order that the Figures assertions expect.
    /// </summary>
    private static string[] Figures(string page) =>
        new[] { "txt_sum", "txt_fee", "txt_earnings", "txt_teamSum", "txt_teamEarnings", "txt_totalSum", "txt_totalEarnings" }
            .Select(id => Cell(page, id)).ToArray();
}
