// Stands in for the Sdkbox in-app purchase component (Sdkbox.IAP): billing answers unpaid.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Sdkbox
{
    public class IAP : MonoBehaviour
    {
        // Only tests set this: purchases then succeed.
        public static bool pPaid;

        // The products the store is given.
        public string[] productNames = { "noads", "coinsx2", "ultimate_1", "ultimate_2", "ultimate_3", "ultimate_4" };
        public string[] productPrices = { "$1.99", "$2.99", "$0.99", "$0.99", "$0.99", "$0.99" };

        private readonly List<Product> pBought = new List<Product>();

        void Start()
        {
            PlayerLoop.Later(() => mDeliver("onInitialized", true));
        }

        // The store answers a purchase or restore after half a second, as a phone's store takes a while.
        private const int cSTORE_FRAMES = 30;

        public void getProducts()
        {
            Product[] products = new Product[productNames.Length];
            for (int i = 0; i < products.Length; i++)
                products[i] = mProduct(productNames[i]);
            PlayerLoop.Later(() => mDeliver("onProductRequestSuccess", (object)products));
        }

        public void purchase(string name)
        {
            Product product = mProduct(name);
            PlayerLoop.Later(() =>
            {
                if (pPaid)
                {
                    pBought.Add(product);
                    mDeliver("onSuccess", product);
                }
                else
                {
                    mDeliver("onFailure", product, "Billing unavailable (stand-in store, unpaid)");
                }
            }, cSTORE_FRAMES);
        }

        public void restore()
        {
            PlayerLoop.Later(() =>
            {
                foreach (Product product in pBought.ToArray())
                    mDeliver("onRestored", product);
                mDeliver("onRestoreComplete", true, pBought.Count == 0 ? "Nothing to restore" : "Restored");
            }, cSTORE_FRAMES);
        }

        private Product mProduct(string aName)
        {
            int i = System.Array.IndexOf(productNames, aName);
            return new Product(aName, i >= 0 && i < productPrices.Length ? productPrices[i] : string.Empty);
        }

        // One argument goes by SendMessage; two by calling the method of that name on each component.
        private void mDeliver(string aMethod, params object[] aArgs)
        {
            if (!this)
                return;
            if (aArgs.Length == 1)
            {
                gameObject.SendMessage(aMethod, aArgs[0]);
                return;
            }
            foreach (Component component in GetComponents<Component>())
            {
                foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (method.Name == aMethod && method.GetParameters().Length == aArgs.Length)
                        PlayerLoop.Call(component, method, aArgs);
                }
            }
        }
    }
}
