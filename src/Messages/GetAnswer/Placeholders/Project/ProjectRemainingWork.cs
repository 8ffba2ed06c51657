/*
 * A placeholder that hands the project summary task's RemainingWork from CurrentMppFile to the
 * work base class, reading it again on every call.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectRemainingWork : AbstractWorkPlaceholder
    {
        public override string PlaceholderName => "###PROJECT_REMAINING_WORK###";

        public override MPPWork GetMppWork()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.ProjectTask.RemainingWork;
        }
    }
}
