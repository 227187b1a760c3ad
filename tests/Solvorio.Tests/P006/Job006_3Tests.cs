// 006.3: sale price lists: prices and discounts of a good from a date, a list copied at a ratio, the default list, and
// prices read from a web page that the good's comments point at (a page served on this machine).
using System.Net;
using System.Text;
using Solvorio.Good;
using Solvorio.Messenger;
using Xunit;

namespace Solvorio.Tests.P006;

[Collection("Program")]
public class Job006_3Tests
{
    // Runs test with a user who answers yes and whose messages are kept.
    internal static async Task WithUser(Func<List<string>, Task> test)
    {
        var messages = new List<string>();
        EventHandler<UserMessageEventArgs> ui = (sender, e) => messages.Add(e.Message);
        CMessengerMgr.Instance().UserMessage += ui;
        try
        {
            await test(messages);
        }
        finally
        {
            CMessengerMgr.Instance().UserMessage -= ui;
        }
    }

    internal static CSalePrice NewList(string title)
    {
        var list = new CSalePrice { Title = title };
        list.Save(false, null, 1, "", "");
        return list;
    }

    internal static CSalePriceItem Item(CSalePrice list, IGood good, string from, double price, EDiscountType type, double discount)
    {
        var item = list.NewItem();
        item.Good = good;
        item.FromDate = from;
        item.UnitPrice = price;
        item.DiscountType = type;
        item.DiscountAmount = discount;
        return item;
    }

    // Serves a page of dated prices, newest first, as a price site lists them.
    private static HttpListener PriceSite(out string url)
    {
        var port = Random.Shared.Next(20000, 40000);
        url = $"http://127.0.0.1:{port}/prices/";
        var site = new HttpListener();
        site.Prefixes.Add(url);
        site.Start();
        _ = Task.Run(async () =>
        {
            while (site.IsListening)
            {
                var context = await site.GetContextAsync();
                var page = Encoding.UTF8.GetBytes("<html><body><table>" +
                    "<tr><td>1403/5/3</td><td>5300</td></tr><tr><td>1403/05/02</td><td>5200</td></tr>" +
                    "<tr><td>1403/05/01</td><td>5100</td></tr><tr><td>1403/04/31</td><td>5000</td></tr></table></body></html>");
                context.Response.OutputStream.Write(page);
                context.Response.Close();
            }
        });
        return site;
    }

    // The price and discount in force on a date, a copy at 1.1 (a fixed discount scaled, a percent kept), the list made
    // the default, and three days of prices read from the web page after the user agrees.
    [Fact]
    public Task Job006_3() => WithUser(async messages =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var unit = Job006_1Tests.Unit("U" + tag);
        var good = Job006_1Tests.NewGood("G" + tag, unit);
        var list = NewList("L" + tag);
        Assert.True(await CSalePrice.SaveItemsAsync(new List<CSalePriceItem>
        {
            Item(list, good, "1403/01/01", 1000, EDiscountType.Percent, 10),
            Item(list, good, "1403/06/01", 1200, EDiscountType.Amount, 50),
        }, new List<CSalePriceItem>()));

        Assert.Equal(1000, list.GetUnitPrice(good, "1403/05/31"));
        Assert.Equal(1200, list.GetUnitPrice(good, "1403/06/01"));
        Assert.Equal(EDiscountType.Percent, list.GetGoodDiscountType(good, "1403/05/31"));
        Assert.Equal(50, list.GetGoodDiscountAmoutn(good, "1403/07/01"));

        var copy = CSalePrice.CopyFrom(NewList("C" + tag), list, 1.1f, "");
        Assert.Equal(new[] { 1100.0, 1320.0 }, copy.Select(i => Math.Round(i.UnitPrice)).OrderBy(p => p));
        Assert.Equal(new[] { 10.0, 55.0 }, copy.Select(i => Math.Round(i.DiscountAmount)).OrderBy(p => p));

        var oldDefault = CGoodMgr.Instance().DefaultSalePriceID;
        try
        {
            list.SetAsDefault(list.ID);
            Assert.Equal(list.ID, CGoodMgr.Instance().DefaultSalePriceID);
            Assert.True(list.IsDefault);
        }
        finally
        {
            CGoodMgr.Instance().DefaultSalePriceID = oldDefault;
        }

        using var site = PriceSite(out var url);
        var webGood = Job006_1Tests.NewGood("W" + tag, unit, g => g.Comments = $"Gold price PriceUrl:{url};RowXPath://tr;DateXPath:td[1];PriceXPath:td[2]");
        await CSalePrice.UpdatePriceForGoodAsync(new List<IGood> { webGood }, list.ID, "1403/05/01", "1403/05/03");
        Assert.Equal(new[] { 5100.0, 5200.0, 5300.0 },
            new[] { "1403/05/01", "1403/05/02", "1403/05/03" }.Select(d => list.GetUnitPrice(webGood, d)));
        Assert.Contains(messages, m => m.Contains(list.Title));
    });

    // Refused and told to the user, with nothing stored: one good twice from one date; a good whose comments give the page
    // but not the XPaths is named as incomplete and not priced.
    [Fact]
    public Task Job006_3_Refused() => WithUser(async messages =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var good = Job006_1Tests.NewGood("G" + tag, Job006_1Tests.Unit("U" + tag));
        var list = NewList("L" + tag);
        Assert.False(await CSalePrice.SaveItemsAsync(new List<CSalePriceItem>
        {
            Item(list, good, "1403/01/01", 1000, EDiscountType.Amount, 0), Item(list, good, "1403/01/01", 900, EDiscountType.Amount, 0),
        }, new List<CSalePriceItem>()));
        Assert.Contains(messages, m => m.Contains(good.Name) && m.Contains("1403/01/01"));
        Assert.Empty(list.GetItems(""));

        var webGood = Job006_1Tests.NewGood("W" + tag, good.Unit, g => g.Comments = "PriceUrl:http://127.0.0.1:9/");
        await CSalePrice.UpdatePriceForGoodAsync(new List<IGood> { webGood }, list.ID, "1403/05/01", "1403/05/03");
        Assert.Contains(messages, m => m.Contains(webGood.Name));
        Assert.Empty(list.GetItems(""));
    });
}
