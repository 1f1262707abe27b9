namespace MelvoBex.Adapters
{
    /// <summary>
    /// Implemented by the sales-invoice screens: each tick of a scheme row reports the scheme code
    /// and the new state; Select also reports the row's GUID.
    /// </summary>
    public interface schemelistforInvoiceInterface
    {
        void getIsFOCID(string schemeCode, bool isChecked);
        void getIsAppliedID(string schemeCode, bool isChecked);
        void getIsSelectID(string schemeCode, bool isChecked, string schemeGuid);
    }
}
