/*
 * A placeholder for the project start date, taken from ProjectHeader rather than the summary task.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectStartDate : AbstractDatePlaceholder
    {
        public override string PlaceholderName => "###PROJECT_START_DATE###";

        protected override MPPDate GetMppDate()
        {
            MPPFile mpp = ErixLocalBridge.LocalApp.CurrentMppFile;
            // The raw header start date is wrapped with its file in a new MPPDate for the date
            // base class.
            return new MPPDate(mpp, mpp.ProjectHeader.StartDate);
        }
    }
}
