/*
 * Drives Deal.aspx through Browser and checks both the rendered page and the rows it writes to the
 * database. Each Browser keeps its own cookie, so a new one starts a new session, while all tests
 * share one database and run one at a time. Expected values rely on counterparties 1 to 3 each
 * having one account, and on payment methods 1 to 3.
 */
using System.Globalization;
using Xunit;

namespace DMS.Tests
{
    public class DealTests
    {
        [Fact]
        public void OpenShowsNextDealNumberListsAndFirstPayeeAccount()
        {
            // Instructions are deleted before deals, and with no deals left the next deal number
            // is 1.
            Browser.Db("DELETE FROM deliveryinstructions; DELETE FROM deals");
            var page = new Browser();
            page.Get("Deal.aspx");

            Assert.Equal("1", page.Text("lblDeal"));
            string[] counterparties = { "Northwind Traders", "Contoso Bank", "Fabrikam Metals" };
            // Only the first three are compared because other tests add counterparties 4 and 5,
            // which stay in the database.
            Assert.Equal(counterparties, page.Options("ddlPayee").Take(3));
            Assert.Equal(counterparties, page.Options("ddlName").Take(3));
            Assert.Equal(new[] { "SWIFT", "CHAPS", "BACS" }, page.Options("ddlMethod"));
            Assert.Equal(new[] { "EUR", "GBP", "JPY", "USD" }, page.Options("ddlCCY"));
            Assert.Equal(page.Options("ddlCCY"), page.Options("ddlSCCY"));
            Assert.Equal(DateTime.Today, DateTime.Parse(page.Value("txtDate")!, CultureInfo.InvariantCulture));
            // Plain text strips the markup, so the bank name and account number run together.
            Assert.Equal("Barclays40-11-22 1234567", page.Text("lblAC"));
        }

        [Fact]
        public void ChangingPayeeShowsItsAccount()
        {
            // Counterparty 5 has no account, so its account label ends up empty.
            Browser.Db("INSERT INTO counterparties VALUES (5, 'Wingtip Air') ON CONFLICT DO NOTHING");
            var page = new Browser();
            page.Get("Deal.aspx");
            // Posting __EVENTTARGET without a button imitates the list's own postback on change.
            page.Post(null, ("__EVENTTARGET", "ddlPayee"), ("ddlPayee", "2"));

            Assert.Equal("2", page.Selected("ddlPayee"));
            Assert.Equal("HSBC20-33-44 7654321", page.Text("lblAC"));

            page.Post(null, ("__EVENTTARGET", "ddlPayee"), ("ddlPayee", "5"));
            Assert.Equal("", page.Text("lblAC"));
        }

        [Fact]
        public void AddStoresAnInstructionAndShowsItsPosition()
        {
            var page = new Browser();
            page.Get("Deal.aspx");
            // The first Add places the instruction at position 1; the second places its
            // instruction at position 2.
            page.Post("btnAdd", ("ddlPayee", "2"), ("ddlMethod", "3"));
            Assert.Equal(new[] { "News Record Addeded" }, page.Alerts());
            Assert.Equal("1", page.Value("txtNo"));

            page.Post("btnAdd", ("ddlPayee", "3"));
            Assert.Equal("2", page.Value("txtNo"));
        }

        [Fact]
        public void AcceptSavesTheDealAndEachInstructionOnce()
        {
            var page = new Browser();
            page.Get("Deal.aspx");
            // Read before Accept so the saved rows can be found by this number.
            string dealNo = page.Text("lblDeal");
            page.Post("btnAdd", ("ddlPayee", "3"), ("ddlMethod", "2"));
            page.Post("btnAdd", ("ddlPayee", "1"), ("ddlMethod", "1"));
            // The deal's counterparty, 2, differs from the instruction payees, 3 and 1; each
            // instruction keeps its own payee's account.
            page.Post("btnAccept", ("ddlName", "2"), ("ddlCCY", "GBP"), ("ddlSCCY", "JPY"),
                      ("txtAmt", "500"), ("txtSAmt", "90000"), ("txtDAmt", "500"));

            Assert.Equal(new[] { "New Deal Added", "Delivery Instructions are added for deals" }, page.Alerts());
            // Npgsql returns integer columns as int and numeric columns as decimal, hence 500m.
            Assert.Equal(new object[] { 2, "GBP", 500m, "JPY", 90000m },
                         Browser.Db("SELECT cpid, buyccy, buyamount, sellccy, sellamount FROM deals WHERE dealid = $1", int.Parse(dealNo)).Single());
            // Rows are ordered by diid, in the order they were added. Each row stores the method's
            // name, buysell true and the deal's buy currency.
            Assert.Equal(new[]
                {
                    new object[] { 3, "60-55-66 1122334", "FAB-001", "Lloyds", "CHAPS", true, "GBP" },
                    new object[] { 1, "40-11-22 1234567", "NWT-001", "Barclays", "SWIFT", true, "GBP" },
                },
                Browser.Db("SELECT accountid, account, ref, bank, method, buysell, ccy FROM deliveryinstructions WHERE dealid = $1 ORDER BY diid", int.Parse(dealNo)));
            page.Get("Default.aspx");
            Assert.Contains(page.Rows("dgDeal"), cells => cells[1] == dealNo && Browser.Plain(cells[0]) == "Contoso Bank");

            // Reopening the page in the same session starts the list over: txtNo is 1 again and
            // Accept saves just the one new instruction.
            page.Get("Deal.aspx");
            page.Post("btnAdd", ("ddlPayee", "2"));
            Assert.Equal("1", page.Value("txtNo"));
            page.Post("btnAccept", ("txtAmt", "100"), ("txtSAmt", "120"), ("txtDAmt", "100"));
            Assert.Single(Browser.Db("SELECT 1 FROM deliveryinstructions WHERE dealid = $1", int.Parse(page.Text("lblDeal"))));
        }

        [Fact]
        public void NewSessionStartsWithNoInstructionsSoAcceptSavesNothing()
        {
            // The first session adds an instruction, which the second session must not see.
            var first = new Browser();
            first.Get("Deal.aspx");
            first.Post("btnAdd");
            var second = new Browser();
            second.Get("Deal.aspx");
            second.Post("btnAccept", ("txtAmt", "100"), ("txtSAmt", "120"), ("txtDAmt", "100"));

            Assert.Equal(new[] { "Delivery Instructions are not added" }, second.Alerts());
            // No deal row is written when there are no instructions.
            Assert.Empty(Browser.Db("SELECT 1 FROM deals WHERE dealid = $1", int.Parse(second.Text("lblDeal"))));
        }

        [Fact]
        public void AddForAPayeeWithTwoAccountsStoresNothing()
        {
            // Counterparty 4 has two accounts, so Add for it stores nothing, shows no alert and
            // leaves the position at 1.
            Browser.Db("INSERT INTO counterparties VALUES (4, 'Tailspin Toys') ON CONFLICT DO NOTHING;" +
                       "INSERT INTO accounts VALUES (4, 4, '10-20-30 4444444', 'TT-001', 'NatWest'), " +
                       "(5, 4, '10-20-30 5555555', 'TT-002', 'NatWest') ON CONFLICT DO NOTHING");
            var page = new Browser();
            page.Get("Deal.aspx");
            page.Post("btnAdd", ("ddlPayee", "1"));
            page.Post("btnAdd", ("ddlPayee", "4"));
            Assert.Empty(page.Alerts());
            Assert.Equal("1", page.Value("txtNo"));

            page.Post("btnAccept", ("txtAmt", "100"), ("txtSAmt", "120"), ("txtDAmt", "100"));
            Assert.Single(Browser.Db("SELECT 1 FROM deliveryinstructions WHERE dealid = $1", int.Parse(page.Text("lblDeal"))));
        }

        [Fact]
        public void FirstPrevNextLastShowTheChosenInstruction()
        {
            var page = new Browser();
            page.Get("Deal.aspx");
            // Payee and method ids match each position, so position n shows id n.
            foreach (string id in new[] { "1", "2", "3" })
                page.Post("btnAdd", ("ddlPayee", id), ("ddlMethod", id));
            string[] accounts = { "Barclays40-11-22 1234567", "HSBC20-33-44 7654321", "Lloyds60-55-66 1122334" };

            // Each step starts from the previous step's position: from 1, Next gives 2 and Prev
            // returns to 1.
            foreach (var (button, record, alert) in new[] { ("btnLast", "3", "You Are at Last Record"),
                ("btnFirst", "1", "You Are at First Record"), ("btnNext", "2", "You Are at Record 2"), ("btnPrev", "1", "You Are at Record 1") })
            {
                page.Post(button);
                Assert.Equal(new[] { alert }, page.Alerts());
                Assert.Equal(record, page.Selected("ddlPayee"));
                Assert.Equal(record, page.Selected("ddlMethod"));
                Assert.Equal(accounts[int.Parse(record) - 1], page.Text("lblAC"));
                Assert.Equal(record, page.Value("txtNo"));
                // Navigating must not append duplicate options to the list.
                Assert.Equal(page.Options("ddlPayee").Distinct(), page.Options("ddlPayee"));
            }
        }
    }
}
