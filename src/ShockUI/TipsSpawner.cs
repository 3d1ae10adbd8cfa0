/*
 * Cycles tips on a timer. ForceStart shows a tip through OnSpawned; after duration seconds
 * OnDespawned hides it, and after a further cooldown seconds ForceStart runs again. A duration of
 * -1 shows one tip and starts no timer. ForceEnd and OnDisable clear both pending timers.
 */
using UnityEngine.Events;
using UnityEngine;
using Timers;

namespace ShockUI
{
    public class TipsSpawner : MonoBehaviour
    {
        public SpawnEvent OnSpawned;
        public UnityEvent OnDespawned;

        [SerializeField] private TipsConfig config;
        [SerializeField] private float cooldown;

        [SerializeField] private bool startOnAwake;

        /// <summary>
        /// The default of -1 means no automatic end; the check against it is an exact float
        /// comparison.
        /// </summary>
        [SerializeField] private float duration = -1;

        private void Awake()
        {
            if (startOnAwake == true)
            {
                ForceStart();
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        public void ForceStart()
        {
            Debug.Log("ForceStart");

            Spawn();

            if(duration == -1)
            {
                return;
            }

            TimersManager.SetTimer(this, duration, OnEndDurationTime);
        }

        public void ForceEnd()
        {
            if (OnDespawned != null)
                OnDespawned.Invoke();

            TimersManager.ClearTimer(OnEndDurationTime);
            TimersManager.ClearTimer(OnEndCooldownTime);
        }

        protected void Spawn()
        {
            TipsElement element = config.Fetch();

            string s = element.Tip;

            // Turns the two-character sequence backslash-n typed in the asset into a real line
            // break.
            s = s.Replace("\\n", "\n");

            if (OnSpawned != null)
                OnSpawned.Invoke(s);
        }

        /// <summary>
        /// Clearing here stops timer callbacks on a disabled spawner; re-enabling does not restart
        /// the cycle.
        /// </summary>
        private void OnDisable()
        {
            TimersManager.ClearTimer(OnEndDurationTime);
            TimersManager.ClearTimer(OnEndCooldownTime);
        }

        private void OnEndDurationTime()
        {
            if (OnDespawned != null)
                OnDespawned.Invoke();

            TimersManager.SetTimer(this, cooldown, OnEndCooldownTime);
        }

        private void OnEndCooldownTime()
        {
            ForceStart();
        }

        [System.Serializable]
        public class SpawnEvent : UnityEvent<string>
        {

        }

    }

}
