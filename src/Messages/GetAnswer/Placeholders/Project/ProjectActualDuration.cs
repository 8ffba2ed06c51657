/*
 * A placeholder that passes ProjectTask.ActualDuration of the current file to the duration base
 * class; a null CurrentMppFile throws NullReferenceException.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectActualDuration : AbstractDurationPlaceholder
    {
        public override string PlaceholderName => "###PROJECT_ACTUAL_DURATION###";

        public override MPPDuration GetMppDuration()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.ProjectTask.ActualDuration;
        }
    }
}
