namespace MelvoBex.Adapters
{
    /// <summary>
    /// Implemented by the sales-order screen: the delete icon of a material line reports the
    /// line's item code and GUID.
    /// </summary>
    public interface SOMaterialInterface
    {
        void deleteListitem(string itemCode, string guid);
    }
}
