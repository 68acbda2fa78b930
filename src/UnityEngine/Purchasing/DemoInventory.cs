/*
 * Handles a purchased product by id, hidden from the Add Component menu: the one recognized id
 * logs a reward message, any other id is logged as unrecognized, and nothing else changes.
 */
using UnityEngine.Purchasing;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    [AddComponentMenu("")]
    public class DemoInventory : MonoBehaviour
    {

        public void Fulfill(string productId)
        {
            switch (productId)
            {
                case "100.gold.coins":
                    Debug.Log("You Got Money!");
                    break;
                default:
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", productId));
                    // Log this.
                    break;
            }
        }
    }
}
