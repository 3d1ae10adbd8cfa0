/*
 * Lets UI events pass a tribe index and get back one field of that tribe through a matching event.
 * The Id, name and description go out through the three S-typed fields, the sprites through
 * SpriteEvent and the color through ColorEvent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEvents;

namespace Lantevia.Games
{
    public class TribalDataGetter : MonoBehaviour
    {
        [SerializeField]
        private TribalCollection _tribes;

        public S OnTribeIdRetrieved;
        public S OnTribeNameRetrieved;
        public S OnTribeDescriptionRetrieved;

        /// <summary>
        /// These concrete Serializable subclasses of UnityEvent let the fields be serialized and
        /// wired in the inspector. They are separate from the namespace-level SpriteEvent used by
        /// the tribe setters.
        /// </summary>
        [Serializable]
        public class SpriteEvent : UnityEvent<Sprite> { }

        [Serializable]
        public class ColorEvent : UnityEvent<Color> { }

        public SpriteEvent OnTribeIconRetrieved;

        public SpriteEvent OnTribeImageRetrieved;
        
        public ColorEvent OnTribeColorRetrieved;

        /// <summary>
        /// Every getter indexes the collection directly, so a bad index throws before anything is
        /// invoked. An unassigned event is skipped.
        /// </summary>
        public void GetTribeId(int index)
        {
            OnTribeIdRetrieved?.Invoke(_tribes.GetTribalData(index).Id);
        }

        public void GetTribeName(int index)
        {
            OnTribeNameRetrieved?.Invoke(_tribes.GetTribalData(index).Name);
        }

        public void GetTribeDescription(int index)
        {
            OnTribeDescriptionRetrieved?.Invoke(_tribes.GetTribalData(index).Description);
        }

        public void GetTribeIcon(int index)
        {
            OnTribeIconRetrieved?.Invoke(_tribes.GetTribalData(index).Icon);
        }

        public void GetTribeImage(int index)
        {
            OnTribeImageRetrieved?.Invoke(_tribes.GetTribalData(index).Image);
        }

        public void GetTribalColor(int index)
        {
            OnTribeColorRetrieved?.Invoke(_tribes.GetTribalData(index).color);
        }
    }
}
