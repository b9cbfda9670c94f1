// Stand-in for Unity IAP's Product and ProductDefinition (the store, UnityEngine.Purchasing): an
// item on sale, known by its id.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }
}
