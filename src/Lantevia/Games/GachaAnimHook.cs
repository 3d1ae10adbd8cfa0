/*
 * Passes an animation's end callback to ShopScreenManager.JettisonAnimatedChest, which raises
 * OnChestOpened.
 */
using UnityEngine;

namespace Lantevia.Games
{
    public class GachaAnimHook : MonoBehaviour
    {
        public ShopScreenManager shopManager;
        public void AnimationEnd()
        {
            shopManager.JettisonAnimatedChest();
        }
    }
}
