using System.Globalization;
using Xunit;

namespace DMS.Tests
{
    public class DealTests
    {
        [Fact]
        public void OpenShowsNextDealNumberListsAndFirstPayeeAccount()
        {
            Browser.Db("DELETE FROM deliveryinstructions; DELETE FROM deals");
            var page = new Browser();
            page.Get("Deal.aspx");

            Assert.Equal("1", page.Text("lblDeal"));
            string[] counterparties = { "Northwind Traders", "Contoso Bank", "Fabrikam Metals" };
            Assert.Equal(counterparties, page.Options("ddlPayee").Take(3));
            Assert.Equal(counterparties, page.Options("ddlName").Take(3));
            Assert.Equal(new[] { "SWIFT", "CHAPS", "BACS" }, page.Options("ddlMethod"));
            Assert.Equal(new[] { "EUR", "GBP", "JPY", "USD" }, page.Options("ddlCCY"));
            Assert.Equal(page.Options("ddlCCY"), page.Options("ddlSCCY"));
            Assert.Equal(DateTime.Today, DateTime.Parse(page.Value("txtDate")!, CultureInfo.InvariantCulture));
            Assert.Equal("Barclays40-11-22 1234567", page.Text("lblAC"));
        }
    }
}
