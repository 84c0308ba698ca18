using UnityEngine;

namespace OBTAVEL.PurchaseDialogue
{
    /// <summary>
    /// The purchase dialogue's component that a BuyPanel is given in the scene; nothing of it is
    /// read by the game.
    /// </summary>
    public class DataManager : MonoBehaviour
    {
    }
}
