/*
 * A placeholder that hands the project summary task's RemainingCost from CurrentMppFile to the
 * cost base class, reading it again on every call.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectRemainingCost : AbstractCostPlaceholder
    {
        public override string PlaceholderName => "###PROJECT_REMAINING_COST###";

        protected override MPPCost GetMppCost()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.ProjectTask.RemainingCost;
        }
    }
}
