/*
 * A placeholder that passes ProjectTask.RemainingDuration of the current file to the duration base
 * class; a null CurrentMppFile throws NullReferenceException.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectRemainingDuration : AbstractDurationPlaceholder
    {
        public override string PlaceholderName => "###PROJECT_REMAINING_DURATION###";

        public override MPPDuration GetMppDuration()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.ProjectTask.RemainingDuration;
        }
    }
}
