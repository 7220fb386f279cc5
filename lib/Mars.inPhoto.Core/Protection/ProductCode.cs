namespace Mars.inPhoto.Core.Protection
{
    /// <summary>
    /// The product codes known to the licence server.
    /// </summary>
    public enum ProductCode : byte
    {
        inPhoto2 = 2
    }
}
