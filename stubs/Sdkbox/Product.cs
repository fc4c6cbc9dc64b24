// Stands in for Sdkbox.Product, the in-app product the Sdkbox IAP plugin reports (name and localized price).
namespace Sdkbox
{
    public class Product
    {
        public string name;
        public string price;

        public Product(string aName, string aPrice)
        {
            name = aName;
            price = aPrice;
        }
    }
}
