/*
 * Tests the load-more button on the paged lists. With 50 extra stored documents, the first page
 * holds 50 rows, and one tap appends the rest and hides the button. On an empty list, a tap finds
 * nothing and the button goes away. With the server stopped, a tap leaves the rows unchanged and
 * no loading view shown.
 */
using System.Text.Json.Nodes;
using Xunit;

namespace MelvoBex.Tests;

public class LoadMoreTests
{
    [Theory]
    [InlineData("PickList", "myListView", "SaleAllocationReqDocument")]
    [InlineData("Dispatch", "DispatchDocumentlist", "DispatchDocument")]
    [InlineData("Sales Invoice", "listViewobject", "SaleInvoiceDocument")]
    [InlineData("Sales Return", "list", "SaleReturnRequisitionDocument")]
    public void LoadMoreAddsTheNextPageAndGoesAwayAfterAShortOne(string menu, string list, string type)
    {
        // 50 more stored documents of the type: a full first page, and a short second one.
        int stored = 0;
        // stored is the type's seeded count plus the 50 copies, so the second page holds only the
        // seeded count. For example, with 2 seeded dispatches, stored is 52: a first page of 50
        // and a second of 2.
        using var app = new TestApp(seed =>
        {
            var documents = seed["documents"].AsArray();
            var first = documents.First(d => (string)d["Type"] == type);
            stored = documents.Count(d => (string)d["Type"] == type) + 50;
            for (int i = 0; i < 50; i++)
            {
                var copy = first.DeepClone();
                // Each copy gets its own ID, from 1000 to 1049, so the 50 count as separate
                // documents.
                copy["Header"]["ID"] = 1000 + i;
                documents.Add(copy);
            }
        });
        app.OpenMenu(menu);
        var firstPage = app.Rows(list);
        Assert.Equal(50, firstPage.Count);
        app.Run("tap btnLoadMore");
        // The tap appends rows: the first 50 stay as they were, in the same order.
        Assert.Equal(firstPage, app.Rows(list).Take(50));
        Assert.Equal(stored, app.Rows(list).Count);
        // A second page shorter than 50 means there is nothing more to load, so the button is
        // gone.
        Assert.DoesNotContain("btnLoadMore", app.Screen);
    }

    [Theory]
    [InlineData("Sales Order", "list", "SaleOrderDocument")]
    [InlineData("PickList", "myListView", "SaleAllocationReqDocument")]
    [InlineData("Dispatch", "DispatchDocumentlist", "DispatchDocument")]
    [InlineData("Sales Invoice", "listViewobject", "SaleInvoiceDocument")]
    [InlineData("Sales Return", "list", "SaleReturnRequisitionDocument")]
    public void LoadMoreOnAnEmptyListFindsNothingMore(string menu, string list, string type)
    {
        // ToList takes a snapshot of the matching documents before any are removed, so the
        // removals do not change the array while it is being enumerated. Afterwards the list
        // starts empty.
        using var app = new TestApp(seed => seed["documents"].AsArray().Where(d => (string)d["Type"] == type).ToList().ForEach(d => seed["documents"].AsArray().Remove(d)));
        app.OpenMenu(menu);
        app.Run("tap btnLoadMore");
        Assert.Empty(app.Rows(list));
        Assert.DoesNotContain("btnLoadMore", app.Screen);
    }

    [Theory]
    [InlineData("Sales Order", "list")]
    [InlineData("PickList", "myListView")]
    public void LoadMoreWithTheServerGoneKeepsTheList(string menu, string list)
    {
        using var app = new TestApp();
        app.OpenMenu(menu);
        var rows = app.Rows(list);
        // With the server stopped, the load-more request cannot succeed.
        app.StopServer();
        Assert.DoesNotContain("LoadingView", app.Run("tap btnLoadMore"));
        // The rows match those read before the server stopped.
        Assert.Equal(rows, app.Rows(list));
    }
}
