/*
 * Checks Default.aspx's deal grid, its search, Add and Edit against the deals table. Expected row
 * counts come straight from the database, so they hold whatever other tests have saved.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace DMS.Tests
{
    public class DefaultTests
    {
        /// <summary>
        /// where is spliced into the SQL unescaped and only ever receives fixed text; count(*)
        /// comes back as bigint, hence long.
        /// </summary>
        static long DealCount(string where = "true") => (long)Browser.Db("SELECT count(*) FROM deals WHERE " + where)[0][0];

        [Fact]
        public void ListShowsEverySavedDeal()
        {
            // The buy currency is the page's default, EUR, and the amounts are shown as saved,
            // with two decimals.
            string dealNo = Browser.SaveDeal("3", "1234.50", "987.25").Text("lblDeal");
            var page = new Browser();
            page.Get("Default.aspx");

            List<string[]> rows = page.Rows("dgDeal");
            Assert.Equal(DealCount(), rows.Count);
            string[] deal = rows.Single(cells => cells[1] == dealNo);
            Assert.Equal(new[] { "Fabrikam Metals", dealNo, "EUR", "1234.50", "USD", "987.25" }, deal.Take(6).Select(Browser.Plain));
            // The seventh cell holds an input carrying the counterparty id.
            Assert.Contains("value=\"3\"", deal[6]);
        }

        [Fact]
        public void SearchListsOnlyThatCounterpartysDealsWithTheTextHighlighted()
        {
            Browser.SaveDeal("2");
            Browser.SaveDeal("1");
            var page = new Browser();
            page.Get("Default.aspx");
            // Mixed-case text checks that matching ignores case, while the highlight keeps the
            // name's own casing.
            page.Post("btnGo", ("txtName", "conTOSO"));

            List<string[]> rows = page.Rows("dgDeal");
            Assert.Equal(DealCount("cpid = 2"), rows.Count);
            Assert.All(rows, cells => Assert.Equal("<span style = 'background-color:#D9EDF7'>Contoso</span> Bank", cells[0]));
        }

        [Fact]
        public void SearchThatMatchesNothingListsAllDeals()
        {
            Browser.SaveDeal("2");
            var page = new Browser();
            page.Get("Default.aspx");
            // A search that matches nothing falls back to the full list.
            page.Post("btnGo", ("txtName", "no such counterparty"));

            Assert.Equal(DealCount(), page.Rows("dgDeal").Count);
        }

        [Fact]
        public void AddOpensTheNewDealPage()
        {
            var page = new Browser();
            page.Get("Default.aspx");
            page.Post("btnAdd");

            // Add shows the highest saved deal number plus one, or 1 when there are none.
            Assert.Equal(Convert.ToString(1 + (int)Browser.Db("SELECT COALESCE(MAX(dealid), 0) FROM deals")[0][0]), page.Text("lblDeal"));
        }

        [Fact]
        public void EditOpensTheEnteredDealsCounterpartyOnly()
        {
            string dealNo = Browser.SaveDeal("1").Text("lblDeal");
            var page = new Browser();
            page.Get("Default.aspx");
            page.Post("btnEdit", ("txtDealId", dealNo));

            foreach (string[] cells in page.Rows("dgDeal"))
            {
                // Only the edited deal's input is enabled and writable.
                Assert.Equal(cells[1] != dealNo, cells[6].Contains("disabled=\"disabled\""));
                Assert.Equal(cells[1] != dealNo, cells[6].Contains("readonly="));
            }
            Assert.Single(Regex.Matches(page.Html, "background-color:Blue"));
            // The single highlighted row must be the one whose second cell is the deal number.
            Assert.Matches("<tr style=\"background-color:Blue;\">\\s*<td>[^\\n]*?</td><td>" + dealNo + "</td>", page.Html);

            page.Get("Default.aspx");
            // Deal 0 is never saved, so this edit must fail.
            page.Post("btnEdit", ("txtDealId", "0"));
            Assert.Equal(new[] { "Deal not found" }, page.Alerts());
            Assert.All(page.Rows("dgDeal"), cells => Assert.Contains("disabled=\"disabled\"", cells[6]));
        }

        [Fact]
        public void ListAndSearchSayWhenTheDealsCannotBeRead()
        {
            // With the table renamed, every query on deals fails; the finally block restores the
            // name even when an assertion fails, so later tests still work.
            Browser.Db("ALTER TABLE deals RENAME TO deals_away");
            try
            {
                var page = new Browser();
                page.Get("Default.aspx");
                Assert.Equal(new[] { "Deals could not be loaded" }, page.Alerts());
                page.Post("btnGo", ("txtName", "Contoso"));
                Assert.Equal(new[] { "Deals could not be loaded", "Deals could not be searched" }, page.Alerts());
            }
            finally
            {
                Browser.Db("ALTER TABLE deals_away RENAME TO deals");
            }
        }
    }
}
