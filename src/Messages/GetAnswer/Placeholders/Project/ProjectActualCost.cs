/*
 * A placeholder that hands the project summary task's ActualCost from CurrentMppFile to the cost
 * base class, reading it again on every call.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectActualCost : AbstractCostPlaceholder
    {
        public override string PlaceholderName => "###PROJECT_ACTUAL_COST###";

        protected override MPPCost GetMppCost()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.ProjectTask.ActualCost;
        }
    }
}
