/*
 * Holds one sales order's display values as plain strings, with the amount kept as preformatted
 * text such as "33,900.00".
 */
using Newtonsoft.Json;


namespace MelvoBex.Models
{
    public class SalesOrder
    {

        public string DocumentName { get; set; }

        public string Amount { get; set; }

        public string Date { get; set; }

        public string StockPoint { get; set; }

        public string Customer { get; set; }

        public string ApprovalStatus { get; set; }

    }
}
