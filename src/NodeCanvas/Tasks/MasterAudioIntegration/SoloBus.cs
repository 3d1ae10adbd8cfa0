/*
 * Action that solos the single Master Audio bus named on the blackboard and ends at once. Unlike
 * the other bus tasks it has no all-buses option.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using MasterAudio = DarkTonic.MasterAudio.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{

    [Category("MasterAudio/Bus")]
    [Icon("MasterAudio", false)]
    public class SoloBus : ActionTask
    {
        /// <summary>
        /// RequiredField marks the name as mandatory in the editor, in place of the OnInit check
        /// the other bus tasks use.
        /// </summary>
        [RequiredField]
        public BBParameter<string> busName;

        protected override string info
        {
            get { return string.Format("Solo Bus {0}", busName.ToString()); }
        }

        protected override void OnExecute()
        {
            MasterAudio.SoloBus(busName.value);
            EndAction();
        }
    }
}
