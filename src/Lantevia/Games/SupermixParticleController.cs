/*
 * Drives a supermix effect built from three particle systems. A paused, reusable DOTween sequence
 * first widens the bottom emitter's shape from zero to its original x scale. It then moves the
 * left and right emitters together from mirrored y positions back to their original ones. Play
 * starts the particles and resumes or restarts the sequence; Stop halts the particles and pauses
 * it. Init runs in Awake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Lantevia.Games
{
    public class SupermixParticleController : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem _bottomParticleSystem;

        [SerializeField]
        private ParticleSystem _leftParticleSystem;

        [SerializeField]
        private ParticleSystem _rightParticleSystem;

        [SerializeField]
        private float _duration = 2.0F;

        private Sequence sequence;

        public void Init()
        {
            // Auto-kill is turned off and the sequence is paused, so the one sequence can be
            // played, paused and restarted for the component's lifetime.
            sequence = DOTween.Sequence();
            RectTransform bottom = _bottomParticleSystem.transform.rectTransform();
            RectTransform left = _leftParticleSystem.transform.rectTransform();
            RectTransform right = _rightParticleSystem.transform.rectTransform();
            // The original values are captured before anything is changed, because the sequence
            // tweens back to them.
            Vector3 origBottomScale = _bottomParticleSystem.shape.scale;
            float origLeftPos = left.anchoredPosition.y;
            float origRightPos = right.anchoredPosition.y;

            // Initialize stuffs
            ParticleSystem.ShapeModule bottomShapeModule = _bottomParticleSystem.shape;
            // With an x scale of zero, the bottom emitter starts as a line of no width and grows
            // to its original width.
            bottomShapeModule.scale = new Vector3(0, origBottomScale.y, origBottomScale.z);

            // The y offset is negated, so an original y of 50 starts at -50 and is tweened back to
            // 50.
            left.anchoredPosition = new Vector2(left.anchoredPosition.x, -origLeftPos);
            right.anchoredPosition = new Vector2(right.anchoredPosition.x, -origRightPos);

            // Define sequence
            sequence
                .Append(DOTween.To(() => bottomShapeModule.scale, s => bottomShapeModule.scale = s, origBottomScale, _duration))
                .Append(left.DOAnchorPosY(origLeftPos, _duration))
                .Join(right.DOAnchorPosY(origRightPos, _duration))
                .SetSpeedBased()
                .SetAutoKill(false)
                .Pause();
        }

        public void Play()
        {
            _bottomParticleSystem.Play();
            _leftParticleSystem.Play();
            _rightParticleSystem.Play();

            // A completed sequence has to be restarted to replay; otherwise Play resumes from
            // wherever Stop paused it.
            if (sequence.IsComplete())
            {
                sequence.Restart(true);
            }
            else
            {
                sequence.Play();
            }
        }

        public void Stop()
        {
            _bottomParticleSystem.Stop();
            _leftParticleSystem.Stop();
            _rightParticleSystem.Stop();

            // Pausing leaves the emitters wherever the sequence had moved them.
            sequence.Pause();
        }

        private void Awake()
        {
            Init();
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.O))
            {
                Play();
            }
            else if (Input.GetKeyDown(KeyCode.I))
            {
                Stop();
            }
        }
    }
}
