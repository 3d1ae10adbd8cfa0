/*
 * Tracks a supermix charge counter kept between zero and a maximum. Chain events add each marble
 * type's charge, and invalid matches add a flat or multiplied amount. When the counter reaches the
 * maximum, supermix starts, and Update drains it so that a full counter empties over the supermix
 * duration; supermix ends at zero. Outside supermix, Update changes the counter by the normal rate
 * each frame. Global PauseTimers and UnpauseTimers messages stop and resume only that per-frame
 * change, and Initialize must run with a config before the rates and maximum hold real values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XScripts.Events;
using UnityEvents;
using UnityEngine.Events;

namespace Lantevia.Games
{
    public class SupermixManager : MonoBehaviour
    {
        [SerializeField]
        private SupermixManagerConfig _config;

        [SerializeField]
        private bool _isPaused;

        [SerializeField]
        private bool _initializeOnStart;

        /// <summary>
        /// These are copied from the config by Initialize; SetMaxCounter and ModifyMaxCounter can
        /// later change the maximum.
        /// </summary>
        private float _maxCounter;
        private float _normalRate;
        private float _supermixDuration;
        private float _pointsOnInvalidMatch;
        private bool _multOnInvalidMatch;

        public int MaxCounter => (int)_maxCounter;
        public int Counter => (int)_counter;
        public float SupermixDuration { get => _supermixDuration; set => _supermixDuration = value; }
        /// <summary>
        /// The rate is negative so that Update drains the counter: a maximum of 100 with a duration
        /// of 5 gives -20 per second, emptying a full counter in 5 seconds.
        /// </summary>
        public float SupermixRate => -_maxCounter / _supermixDuration;

        /// <summary>
        /// Indicates whether we are currently supermixing.
        /// </summary>
        public bool IsSupermix { get => _supermix; set => _supermix = value; }

        /// <summary>
        /// Indicates whether the counter is currently paused.
        /// </summary>
        public bool IsPaused { get => _isPaused; set => _isPaused = value; }
        /// <summary>
        /// With a counter of 30 and a maximum of 120, this gives 0.25.
        /// </summary>
        public float FillRatio => Mathf.Clamp01(_counter / _maxCounter);
        public bool IsInitialized => _initialized;

        private bool _supermix;
        private float _counter;
        private bool _initialized;

        private void PauseTimer()
        {
            IsPaused = true;
        }

        private void UnpauseTimer()
        {
            IsPaused = false;
        }

        void Start()
        {
            if (_initializeOnStart)
            {
                Initialize(_config);
            }
        }

        void Update()
        {
            // Pausing stops only this per-frame change; AddCounter and the event handlers still
            // move the counter while paused.
            if (IsPaused)
                return;

            var rateMultiplier = _supermix ? SupermixRate : _normalRate;
            // During supermix with a rate of -20 and a deltaTime of 0.05, the counter drops by 1
            // this frame; the clamp keeps it within 0 to the maximum.
            _counter = Mathf.Clamp(_counter + (rateMultiplier * Time.deltaTime), 0, _maxCounter);
            OnSupermixUpdated?.Invoke(FillRatio);
            // The update event has already reported a ratio of 0 by the time this check ends
            // supermix and fires OnSupermixEnded.
            if (_counter <= 0 && _supermix)
            {
                _supermix = false;
                OnSupermixEnded?.Invoke();
            }
        }

        /// <summary>
        /// This only copies the settings: the current counter and the supermix flag are left as
        /// they were.
        /// </summary>
        public void Initialize(SupermixManagerConfig config)
        {
            if (config == null)
                throw new UnityException("Supermix config is null!");

            _maxCounter = config.MaxCounter;
            _normalRate = config.NormalRate;
            _supermixDuration = config.SupermixDuration;
            _pointsOnInvalidMatch = config.PointsOnInvalidMatch;
            _multOnInvalidMatch = config.MultOnInvalidMatch;

            _initialized = true;
            
        }

        public UnityEvent OnSupermixStarted;
        public UnityEvent OnSupermixEnded;
        public F OnSupermixUpdated;
        public F OnBeforeSupermixManualUpdate;

        /// <summary>
        /// Calls are ignored during supermix, so the drain cannot be refilled. A negative value
        /// lowers the counter, with zero as the floor. Reaching the maximum starts supermix once,
        /// because later calls return early.
        /// </summary>
        public void AddCounter(float value)
        {
            if (_supermix)
                return;

            _counter = Mathf.Clamp(_counter + value, 0, _maxCounter);
            OnSupermixUpdated?.Invoke(FillRatio);
            if (_counter >= _maxCounter && !IsSupermix)
            {
                _supermix = true;
                OnSupermixStarted?.Invoke();
            }
        }

        public void ModifyMaxCounter(float value)
        {
            // The counter is not re-clamped here; FillRatio still stays within 0 to 1 through
            // Clamp01.
            _maxCounter += value;
        }

        public void SetMaxCounter(float value)
        {
            _maxCounter = value;
        }

        /// <summary>
        /// The before-update event reports the ratio before any change. Only a Marbletype.Null
        /// match adds to the counter here; other types add nothing.
        /// </summary>
        public void HandleMatch(Marbletype marbletype)
        {
            if (_supermix)
                return;

            OnBeforeSupermixManualUpdate?.Invoke(FillRatio);
            if (marbletype == Marbletype.Null)
            {
                // In multiplied mode the amount is counter × points − counter: a counter of 40
                // with 1.5 points adds 20, and with 0.5 points it subtracts 20.
                AddCounter(_multOnInvalidMatch ? CounterModifier(_pointsOnInvalidMatch) : _pointsOnInvalidMatch);
            }
        }

        public void HandleChain(IEnumerable<MarbletypeHolder> chain)
        {
            // Each marble's type is read from the cache first; on a KeyNotFoundException the code
            // falls back to GetComponent on that object.
            IEnumerable<Marbletype> marbletypes = chain.Select(j =>
            {
                try
                {
                    return Cacheable<MarbletypeHolder>.Cached[j.gameObject].Marbletype;
                }
                catch (System.Collections.Generic.KeyNotFoundException)
                {
                    return j.GetComponent<MarbletypeHolder>().Marbletype;
                }
            });

            // Select is lazy, so the lookups run during this loop. Once supermix starts partway
            // through a chain, the remaining marbles' charges are ignored.
            foreach (Marbletype marbletype in marbletypes)
            {
                AddCounter(marbletype.SupermixCharge);
            }


        }

        private float CounterModifier(float multiplier)
        {
            return (_counter * multiplier) - _counter;
        }

        /// <summary>
        /// The subscriptions are paired with the removals in OnDisable, so a disabled manager
        /// receives no match, chain or pause messages.
        /// </summary>
        private void OnEnable()
        {
            ChainMethod.OnMatchAttempt += HandleMatch;
            ChainHandler.OnChain += HandleChain;
            XMessaging.AddGlobalEventListener("PauseTimers", PauseTimer);
            XMessaging.AddGlobalEventListener("UnpauseTimers", UnpauseTimer);
        }

        private void OnDisable()
        {
            ChainMethod.OnMatchAttempt -= HandleMatch;
            ChainHandler.OnChain -= HandleChain;
            XMessaging.RemoveGlobalEventListener("PauseTimers", PauseTimer);
            XMessaging.RemoveGlobalEventListener("UnpauseTimers", UnpauseTimer);
        }

        public GameObject[] barImages;

        /// <summary>
        /// barImages must have at least two entries; true shows the second and hides the first, and
        /// false does the reverse.
        /// </summary>
        public void SwapBaganiBarImage(bool isHero)
        {
            if (isHero)
            {
                barImages[0].SetActive(false);
                barImages[1].SetActive(true);
            }
            else
            {
                barImages[0].SetActive(true);
                barImages[1].SetActive(false);
            }
        }

    }
}
