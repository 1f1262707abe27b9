/*
 * Builds a fixed, in-memory list of sales orders once, when the class is first used, and exposes
 * it sorted by document name through a static property that only this class can reassign.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelvoBex.Models
{
    //Static list for Sales Order creation 

    public static class SalesList_StaticData
    {
        /// <summary>
        /// The null initializer runs before the static constructor, which then replaces it, so
        /// readers never see null; the list itself is not read-only, and callers can still add or
        /// remove items.
        /// </summary>
        public static List<SalesOrder> salesObj { get; private set; } = null;

        static SalesList_StaticData()
        {
            List<SalesOrder> orders = new List<SalesOrder>();

            // Each AddOrders call appends five orders, so three calls give 15 entries, all with
            // identical values.
            AddOrders(orders);
            AddOrders(orders);
            AddOrders(orders);

            // OrderBy is stable, so with every DocumentName equal the 15 orders keep their
            // insertion order in the copied list.
            salesObj = orders.OrderBy(i => i.DocumentName).ToList();

          
        }

        /// <summary>
        /// Appends to the list passed in rather than creating one, so repeated calls accumulate.
        /// </summary>
        static void AddOrders(List<SalesOrder> orders)
        {
            orders.Add(new SalesOrder
            {
                DocumentName = "SO54592717000257",
                Date = "14-03-2018",
                Customer = "BLUE RIVER CERAMICS",
                StockPoint = "Central Paint Depot",
                ApprovalStatus = "Approved",
                Amount = "33,900.00"

            });

            orders.Add(new SalesOrder
            {
                DocumentName = "SO54592717000257",
                Date = "14-03-2018",
                Customer = "BLUE RIVER CERAMICS",
                StockPoint = "Central Paint Depot",
                ApprovalStatus = "Approved",
                Amount = "33,900.00"

            });
            orders.Add(new SalesOrder
            {
                DocumentName = "SO54592717000257",
                Date = "14-03-2018",
                Customer = "BLUE RIVER CERAMICS",
                StockPoint = "Central Paint Depot",
                ApprovalStatus = "Approved",
                Amount = "33,900.00"

            });

            orders.Add(new SalesOrder
            {
                DocumentName = "SO54592717000257",
                Date = "14-03-2018",
                Customer = "BLUE RIVER CERAMICS",
                StockPoint = "Central Paint Depot",
                ApprovalStatus = "Approved",
                Amount = "33,900.00"

            });

            orders.Add(new SalesOrder
            {
                DocumentName = "SO54592717000257",
                Date = "14-03-2018",
                Customer = "BLUE RIVER CERAMICS",
                StockPoint = "Central Paint Depot",
                ApprovalStatus = "Approved",
                Amount = "33,900.00"

            });
        }
    }
}
