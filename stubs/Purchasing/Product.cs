// Stand-in for Unity IAP's Product, ProductDefinition and PurchaseEventArgs (package not available here).
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    /// <summary>
    /// Keeps only the definition; Unity IAP's Product also carries metadata and a receipt.
    /// </summary>
    public class Product
    {
        public ProductDefinition definition { get; private set; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
