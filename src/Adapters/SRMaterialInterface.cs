namespace MelvoBex.Adapters
{
    /// <summary>
    /// Implemented by the new sales-return screen: the delete icon of a line reports the line's
    /// item code and GUID.
    /// </summary>
    public interface SRMaterialInterface
    {
        void deleteListitem(string itemCode, string guid);
    }
}
