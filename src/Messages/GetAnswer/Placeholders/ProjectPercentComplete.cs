/*
 * Supplies ###PROJECT_PERCENT_COMPLETE### with the percent complete of the open file's
 * ProjectTask, as rendered by its ToString.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders
{
    public class ProjectPercentComplete : AbstractPercentCompletePlaceholder
    {
        public override string PlaceholderName { get { return "###PROJECT_PERCENT_COMPLETE###"; } }

        protected override MPPPercent GetMppPercentComplete()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.ProjectTask.PercentComplete;
        }
    }
}
