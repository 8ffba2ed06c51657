/*
 * A placeholder for the project finish date, taken from ProjectHeader rather than the summary
 * task.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectFinishDate : AbstractDatePlaceholder
    {
        public override string PlaceholderName => "###PROJECT_FINISH_DATE###";

        protected override MPPDate GetMppDate()
        {
            MPPFile mpp = ErixLocalBridge.LocalApp.CurrentMppFile;
            // The raw header date is wrapped together with its file in a new MPPDate for the date
            // base class.
            return new MPPDate(mpp, mpp.ProjectHeader.FinishDate);
        }
    }
}
