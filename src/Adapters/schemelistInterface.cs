namespace MelvoBex.Adapters
{
    /// <summary>
    /// Implemented by the sales-order screens: each tick of a scheme row reports the scheme code
    /// and the new state; Select also reports the row's GUID.
    /// </summary>
    public interface schemelistInterface
    {
        void getIsFOCID(string schemeCode, bool isChecked);
        void getIsAppliedID(string schemeCode, bool isChecked);
        void getIsSelect(string schemeCode, bool isChecked, string schemeGuid);
    }
}
