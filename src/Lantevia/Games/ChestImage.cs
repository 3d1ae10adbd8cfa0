/*
 * Animates one chest's images in two timed phases. TurnToWhite fades whiteImage's alpha from 0 to
 * 1, and FadeDestroyed fades every destroyedImages entry from 1 to 0. Update advances each flagged
 * phase by Time.deltaTime and raises OnWhiteDone or OnFadeDone when that phase's timer reaches its
 * duration. BringInDestroyedImages swaps the base images for opaque destroyed images, and
 * ResetImage returns all parts to their starting state so the chest can be shown again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lantevia.Games
{
    public class ChestImage : MonoBehaviour
    {
        public float whiteDuration = 0.5f;
        public Image[] baseImages;
        public Image whiteImage;
        private float whiteTimer;
        private bool isTurningWhite;
        public UnityEngine.Events.UnityEvent OnWhiteDone;

        public float fadeDuration = 0.5f;
        public ParticleSystem[] gachaExplodeVfxs;
        public Image[] destroyedImages;
        private float fadeTimer;
        private bool isFading;
        public UnityEngine.Events.UnityEvent OnFadeDone;


        public void TurnToWhite()
        {
            isTurningWhite = true;
            // Restarting the timer means a second call mid-phase begins the fade again from alpha
            // 0.
            whiteTimer = 0;
        }

        public void FadeDestroyed()
        {
            isFading = true;
            fadeTimer = 0;
        }

        // Update is called once per frame
        void Update()
        {
            if (isTurningWhite)
            {
                whiteTimer += Time.deltaTime;
                // Lerp clamps its fraction to 0..1, so an overshooting last frame still gives
                // alpha 1; e.g. whiteDuration 0.5 and timer 0.25 give alpha 0.5.
                float alphaAmess = Mathf.Lerp(0, 1, whiteTimer / whiteDuration);
                whiteImage.color = new Color(whiteImage.color.r, whiteImage.color.g, whiteImage.color.b, alphaAmess);
                // Clearing the flag in the same frame makes the done event fire once per phase.
                if (whiteTimer >= whiteDuration)
                {
                    isTurningWhite = false;
                    OnWhiteDone.Invoke();
                }
            }
            if (isFading)
            {
                fadeTimer += Time.deltaTime;
                float alphaAmess = Mathf.Lerp(1, 0, fadeTimer / fadeDuration);
                foreach (Image image in destroyedImages)
                {
                    image.color = new Color(image.color.r, image.color.g, image.color.b, alphaAmess);
                }
                if (fadeTimer >= fadeDuration)
                {
                    isFading = false;
                    OnFadeDone.Invoke();
                }
            }
        }

        public void BringInDestroyedImages()
        {
            foreach (Image image in destroyedImages)
            {
                // Only alpha is changed; each image keeps its own RGB tint.
                image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
            }
            whiteImage.color = new Color(whiteImage.color.r, whiteImage.color.g, whiteImage.color.b, 0);
            foreach (Image image in baseImages)
            {
                image.enabled = false;
            }
        }

        public void InvokeDestroyVFX()
        {
            foreach (ParticleSystem particleSystem in gachaExplodeVfxs)
            {
                particleSystem.Play();
            }
        }

        /// <summary>
        /// Undoes the other methods: base images shown, particles stopped, white overlay and
        /// destroyed images transparent.
        /// </summary>
        public void ResetImage()
        {
            foreach (Image image in baseImages)
            {
                image.enabled = true;
            }
            foreach (ParticleSystem particleSystem in gachaExplodeVfxs)
            {
                particleSystem.Stop();
            }
            whiteImage.color = new Color(whiteImage.color.r, whiteImage.color.g, whiteImage.color.b, 0);
            foreach (Image image in destroyedImages)
            {
                image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
            }
        }
    }
}
