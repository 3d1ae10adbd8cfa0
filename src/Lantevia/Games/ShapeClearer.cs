/*
 * Trigger component of a shape clear: while enabled, each 2D collider tagged Marble or Bomb that
 * it enters is handed to the linked ShapeClearRelic for highlighting and recording, and
 * AnimationEnd hides the shape and has the relic kill what was collected.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using Lantevia.Games;

namespace Lantevia.Games {
    public class ShapeClearer : MonoBehaviour
    {
        public ShapeClearRelic _plusRelic;
        List<MarbletypeHolder> coveredMarbles;
        public Animator _animator;

        private void Start()
        {
            coveredMarbles = new List<MarbletypeHolder>();
        }

        private void OnEnable()
        {
            // A fresh list on each enable; the relic's own list, not this one, holds the marbles
            // that get killed.
            coveredMarbles = new List<MarbletypeHolder>();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if(other.tag == "Marble" || other.tag == "Bomb")
            {
                // Marbles touched more than once are filtered out by the relic's HighlightMarble.
                _plusRelic.HighlightMarble(other.GetComponent<MarbletypeHolder>());
            }
        }


        public void AnimationEnd()
        {
            gameObject.SetActive(false);
            _plusRelic.KillCoveredMarbles();
        }

        IEnumerator WaitThenSendData()
        {
            yield return new WaitForSeconds(0.1f);
            // The local list is handed over 0.1 seconds after the coroutine starts, and the object
            // is then hidden.
            _plusRelic.HandleMarbles(coveredMarbles);
            gameObject.SetActive(false);
        }
    }
}
