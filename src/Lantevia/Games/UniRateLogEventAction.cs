/*
 * Logs one event with UniRate. Once the event count reaches the prompt threshold, it resets the
 * count to 0 and flags the subscription profile to show the rate-us prompt.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class UniRateLogEventAction : ActionTask
    {
        protected override void OnExecute()
        {
            UniRate.Instance.LogEvent(true);

            if (UniRate.Instance.eventCount >= UniRate.Instance.eventsUntilPrompt) {

              // reset the count
              UniRate.Instance.eventCount = 0;

              SubscriptionProfileManager.instance.profile.IsShowRateUs = true;
            }

            EndAction();
        }
    }
}
