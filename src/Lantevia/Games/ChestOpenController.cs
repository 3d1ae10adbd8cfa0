/*
 * Drives the opening sequence of one ChestImage, chosen by currentChestIndex. The Call* methods
 * only forward to that chest, so SetChestAssets must run before them. ScreenWhite shows a
 * full-screen flash in the chest's explosionColors entry, which Update fades from alpha 1 to 0
 * over screenWhiteDuration and then disables.
 */
using UnityEngine;
using NodeCanvas.StateMachines;
using UnityEngine.UI;

namespace Lantevia.Games
{
    public class ChestOpenController : MonoBehaviour
    {
        public ChestImage[] chestImages;
        /// <summary>
        /// Indexes both chestImages and explosionColors, so both arrays must be ordered alike and
        /// hold at least this many entries.
        /// </summary>
        private int currentChestIndex;
        public FSMOwner vfxSequencer;

        public Image screenWhitener;
        public float screenWhiteDuration = .1f;
        private float screenWhiteTimer;
        private bool isScreenWhitening;
        public Color[] explosionColors;

        public void RestartFSM()
        {
            // Forces the NodeCanvas state machine into its state named "Initial" so a new sequence
            // starts from the beginning.
            vfxSequencer.TriggerState("Initial");
        }

        public void SetChestAssets(int chestIndex, Vector3 chestPosition)
        {
            currentChestIndex = chestIndex;
            // Places the chosen chest at the given world position before it animates.
            chestImages[currentChestIndex].transform.position = new Vector3(chestPosition.x, chestPosition.y, chestPosition.z);
        }

        public void CallChangeToWhite()
        {
            chestImages[currentChestIndex].TurnToWhite();
        }

        public void ScreenWhite()
        {
            isScreenWhitening = true;
            screenWhitener.enabled = true;
            screenWhiteTimer = 0;
            screenWhitener.color = new Color(explosionColors[currentChestIndex].r, explosionColors[currentChestIndex].g,
                explosionColors[currentChestIndex].b, 1);
        }

        public void CallGachaExplode()
        {
            chestImages[currentChestIndex].InvokeDestroyVFX();
        }
        
        public void CallForDestroyedImages()
        {
            chestImages[currentChestIndex].BringInDestroyedImages();
        }

        public void CallFadeOut()
        {
            chestImages[currentChestIndex].FadeDestroyed();
        }

        public void JettisonChestAndReset()
        {
            // Parks the chest at the fixed position (9999, 9999, 0) and resets its images so the
            // next open starts clean.
            chestImages[currentChestIndex].transform.position = new Vector3(9999, 9999, 0);
            chestImages[currentChestIndex].ResetImage();
        }

        private void Update()
        {
            if (isScreenWhitening)
            {
                screenWhiteTimer += Time.deltaTime;
                // Lerp clamps, so once the timer reaches screenWhiteDuration the alpha is 0; e.g.
                // duration 0.1 and timer 0.05 give alpha 0.5.
                float alphaAmess = Mathf.Lerp(1, 0, screenWhiteTimer / screenWhiteDuration);
                screenWhitener.color = new Color(explosionColors[currentChestIndex].r, explosionColors[currentChestIndex].g, explosionColors[currentChestIndex].b, alphaAmess);
                if (screenWhiteTimer >= screenWhiteDuration)
                {
                    screenWhitener.enabled = false;
                    isScreenWhitening = false;
                    screenWhitener.color = new Color(explosionColors[currentChestIndex].r, explosionColors[currentChestIndex].g, explosionColors[currentChestIndex].b, 0);
                }
            }
        }
    }
}
