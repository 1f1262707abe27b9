/*
 * Holds process-wide request settings as public static fields: the API base address and, under
 * short group labels, the field ids, view ids, entity types, action types, property names and
 * relation names that belong together. Every field is writable, so a change made by any code
 * applies to every later reader in the process.
 */
namespace MelvoBex.CommonMethods
{
    /// <summary>
    /// All members are static, and the empty constructor sets nothing.
    /// </summary>
    public class AppSetting
    {
        public AppSetting()
        {
        }

        /// <summary>
        /// Read once when the type is first initialized: the MELVOBEX_API_URL environment variable
        /// wins when it is set, otherwise the fixed default is used. Changing the variable later
        /// has no effect unless this field is reassigned.
        /// </summary>
        public static string apiURL = System.Environment.GetEnvironmentVariable("MELVOBEX_API_URL") ?? "http://erp.example/WEBAPI/api/";
        public static string viewIDforSaleslist = "1000033";
        public static string entityTypeforNewSales = "SaleOrderDocument";
        public static string entityViewIDforNewSales = "1000034";
        /// <summary>
        /// The only numeric setting; it starts at 0 and nothing in this class changes it.
        /// </summary>
        public static long EntityIDforNewSales = 0;
        //DS StockPoint
        public static string dsStockPointFieldID = "6898";
        /// <summary>
        /// The StockPoint, DSR and Customer groups each pair a field id and view id with a
        /// SetProperty action on the same entity type and view id, and they differ only in the
        /// property name.
        /// </summary>
        public static string dsStockPointViewID = "1000034";
        public static string setPropertyStockPointEntityType = "SaleOrderDocument";
        public static string setPropertyStockPointEntityViewID = "1000034";
        public static string setPropertyStockPointActionType = "SetProperty";
        public static string setPropertyStockPointPropertyName = "BranchID";
        //DS DSR
        public static string dsDSRFieldID = "1001755";
        public static string dsDSRViewID = "1000034";
        public static string setPropertyDSREntityType = "SaleOrderDocument";
        public static string setPropertyDSREntityViewID = "1000034";
        public static string setPropertyDSRActionType = "SetProperty";
        public static string setPropertyDSRPropertyName = "SalesPersonID";
        //DS Customer
        public static string dsCustomerFieldID = "1000659";
        public static string dsCustomerViewID = "1000034";
        /// <summary>
        /// Holds the same text as the DSR property name.
        /// </summary>
        public static string dsCustomerFilterCode = "SalesPersonID";
        public static string setPropertyCustomerEntityType = "SaleOrderDocument";
        public static string setPropertyCustomerEntityViewID = "1000034";
        public static string setPropertyCustomerActionType = "SetProperty";
        public static string setPropertyCustomerPropertyName = "ContactCode";
        //PaymentStructure
        public static string psFieldID = "421761";
        public static string psViewID = "1000034";
        //PAYMENTTERMS
        public static string paymentTermsFieldID = "1001135";
        public static string paymentTermsViewID = "1000034";
        //BillingType
        public static string billingTypeFieldID = "1000500";
        public static string billingTypeViewID = "1000034";
        //REFDOC
        public static string RefdocFieldID = "1000501";
        public static string RefdocViewID = "1000034";
        //SRN
        public static string SRNFieldID = "1000502";
        public static string SRNViewID = "1000034";
        //STP
        public static string STPFieldID = "1000503";
        public static string STPViewID = "1000034";
        //CANCELLATION
        public static string cancellationFieldID = "59190";
        public static string cancellationViewID = "1000034";
        //Picked By
        public static string pickedbyEntityType = "SaleAllocationReqDocument";
        public static string pickedbyEntityViewID = "1000053";
        public static string pickedbyActionType = "Save";
        //Save
        public static string saveEntityType = "SaleOrderDocument";
        public static string saveEntityViewID = "1000034";
        public static string saveActionType = "Save";
        //SP of Matrial
        public static string SPMaterialEntityType = "SaleOrderLine";
        public static string SPMaterialEntityViewID = "1000034";
        public static string SPMaterialActionType = "SetProperty";
        public static string SPMaterialPropertyName = "GenericItemCode";
        /// <summary>
        /// The Material and Qty groups act on SaleOrderLine through the SaleOrderLines relation,
        /// and Qty uses a view id that differs from every other group.
        /// </summary>
        public static string SPMaterialRelationName = "SaleOrderLines";
        //QTY
        public static string QtyEntityType = "SaleOrderLine";
        public static string QtyEntityViewID = "1000011";
        public static string QtyActionType = "SetProperty";
        public static string QtyPropertyName = "Qty";
        public static string QtyRelationName = "SaleOrderLines";

    }
}
