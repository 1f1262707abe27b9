namespace MelvoBex.Adapters
{
    /// <summary>
    /// Implemented by the new purchase-order screen: the delete icon of a material line reports the
    /// line's item code and GUID.
    /// </summary>
    public interface POMaterialInterface
    {
        void deleteListitem(string itemCode, string guid);
    }
}
