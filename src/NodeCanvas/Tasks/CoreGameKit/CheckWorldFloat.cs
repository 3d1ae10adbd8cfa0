/*
 * Condition task for behaviour graphs. On each check it reads a named CoreGameKit world variable
 * as a float and compares it with a blackboard float using the chosen comparison, also passing a
 * threshold.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit
{
    using CoreGameKit = DarkTonic.CoreGameKit;

    [Category("CoreGameKit")]
    [Icon("CGT")]
    public class CheckWorldFloat : ConditionTask
    {
        public BBParameter<string> variableName;
        public CompareMethod operation;
        public BBParameter<float> value;
        /// <summary>
        /// Passed as the last argument to OperationTools.Compare; the slider keeps it between 0 and
        /// 0.1 in the inspector.
        /// </summary>
        [SliderField(0, 0.1f)]
        public float differenceThreshold = 0.05f;

        protected override string info
        {
            get { return string.Format("WorldFloat {0}{1}{2}", variableName, OperationTools.GetCompareString(operation), (object)value); }
        }

        protected override bool OnCheck()
        {
            // Read fresh on every check, so the result follows live changes to the world variable.
            var currentStat = CoreGameKit.WorldVariableTracker.GetWorldVariable(variableName.value).CurrentFloatValue;

            return OperationTools.Compare(currentStat, value.value, operation, differenceThreshold);
        }
    }
}
