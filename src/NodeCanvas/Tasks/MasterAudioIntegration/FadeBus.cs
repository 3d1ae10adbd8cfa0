/*
 * Action that fades either one named Master Audio bus or every runtime bus to a target volume over
 * a fade time. Unlike the other bus tasks it does not end in OnExecute: OnUpdate keeps it running
 * until the task's elapsed time reaches the fade time. OnInit rejects a setup with all buses off
 * and no bus name.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using MasterAudio = DarkTonic.MasterAudio.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{

    [Category("MasterAudio/Bus")]
    [Icon("MasterAudio", false)]
    public class FadeBus : ActionTask
    {
        public bool allBuses = false;
        public BBParameter<string> busName;

        [SliderField(0, 1)]
        public BBParameter<float> volume = 1;
        [SliderField(0, 1)]
        public BBParameter<float> fadeTime= 0.2f;

        protected override string info
        {
            get { return string.Format("Fade Bus {0} to {1}", allBuses?"All":busName.ToString(), volume); }
        }
        public FadeBus() { }

        protected override string OnInit()
        {
            // Only the single-bus path needs a name, so the check is skipped when all buses is on.
            if (!allBuses && busName.isNull)
                return "Either check all AllBuses or specify a Bus Name";
            return null; // need to return null if no errors in order to get the info
        }


        protected override void OnExecute()
        {
            if (allBuses)
            {
                // Every bus name known at run time receives the same target volume and fade time.
                foreach (var curBusName in MasterAudio.RuntimeBusNames)
                {
                    MasterAudio.FadeBusToVolume(curBusName, volume.value, fadeTime.value);
                }
            }
            else
            {
                MasterAudio.FadeBusToVolume(busName.value, volume.value, fadeTime.value);
            }
        }


        protected override void OnUpdate()
        {
            // With a fade time of 0.2, the action ends on the first update where elapsed time is
            // at least 0.2 seconds; a fade time of 0 ends it on the first update.
            if (elapsedTime >= (float) fadeTime.value)
            {
                EndAction();
            }
        }
    }
}
