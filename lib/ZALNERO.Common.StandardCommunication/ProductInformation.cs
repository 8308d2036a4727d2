namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// What a connected device tells about itself.
    /// </summary>
    public class ProductInformation
    {
        /// <summary>
        /// Creates the information.
        /// </summary>
        public ProductInformation(string product)
        {
            Product = product;
        }

        /// <summary>Gets the product name.</summary>
        public string Product { get; }
    }
}
