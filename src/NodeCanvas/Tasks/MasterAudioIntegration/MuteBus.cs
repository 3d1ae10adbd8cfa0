/*
 * Action that mutes either one Master Audio bus given by name or every bus listed in
 * RuntimeBusNames, then ends in the same execution. OnInit rejects the setup when all buses is off
 * and no bus name is set, by returning an error text instead of null.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using MasterAudio = DarkTonic.MasterAudio.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{

    [Category("MasterAudio/Bus")]
    [Icon("MasterAudio", false)]
    public class MuteBus : ActionTask
    {
        public bool allBuses = false;
        public BBParameter<string> busName;

        protected override string info
        {
            get { return string.Format("Mute Bus {0}", allBuses? "All": busName.ToString()); }
        }

        public MuteBus() { }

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
                // Walks the bus names known at run time and mutes each one in turn.
                foreach (var curBusName in MasterAudio.RuntimeBusNames)
                {
                    MasterAudio.MuteBus(curBusName);
                }
            }
            else
            {
                MasterAudio.MuteBus(busName.value);
            }
            // The action ends right after the mute calls, without waiting a frame.
            EndAction();
        }
    }
}
