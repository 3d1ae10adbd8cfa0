/*
 * Makes buttons mutually exclusive through one static event shared by every instance. Select first
 * raises the event, which deselects whichever instance is subscribed, then subscribes itself and
 * fires onSelect. Deselect unsubscribes and fires onDeselect. Selecting an already selected button
 * does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace Lantevia.Games
{
    public class NavigationButtonHelper : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent onSelect;

        [SerializeField]
        private UnityEvent onDeselect;

        [SerializeField]
        private bool selectedOnStart = false;

        private bool isSelected = false;

        private static event Action OnSelected;

        public void Select()
        {
            if (isSelected)
            {
                return;
            }

            isSelected = true;
            if (OnSelected != null)
            {
                OnSelected();
            }

            // Subscribing after raising keeps this instance from deselecting itself.
            OnSelected += Deselect;
            if (onSelect != null)
            {
                onSelect.Invoke();
            }
        }

        private void Deselect()
        {
            if (isSelected == false)
            {
                return;
            }

            isSelected = false;

            OnSelected -= Deselect;

            if (onDeselect != null)
            {
                onDeselect.Invoke();
            }
        }

        void Start()
        {
            if (selectedOnStart)
            {
                Select();
            }
        }

        void OnDestroy()
        {
            // Unsubscribing on destroy keeps the static event from holding a destroyed object.
            OnSelected -= Deselect;
        }
    }
}
