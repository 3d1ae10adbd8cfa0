/*
 * Serializable parameterless UnityEvent that TempAnimation invokes when its animation is ended.
 */
using UnityEngine;
using UnityEngine.Events;
using XScripts.Events;

[System.Serializable]
public class OnAnimationEnd : UnityEvent
{}
