/*
 * A placeholder that passes the project summary task's Duration from CurrentMppFile to the
 * duration base class, reading it again on every call.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectDuration : AbstractDurationPlaceholder
    {
        public override string PlaceholderName => "###PROJECT_DURATION###";

        public override MPPDuration GetMppDuration()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.ProjectTask.Duration;
        }
    }
}
