/*
 * A placeholder that hands the project summary task's ActualWork from CurrentMppFile to the work
 * base class, reading it again on every call.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectActualWork : AbstractWorkPlaceholder
    {
        public override string PlaceholderName => "###PROJECT_ACTUAL_WORK###";

        public override MPPWork GetMppWork()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.ProjectTask.ActualWork;
        }
    }
}
