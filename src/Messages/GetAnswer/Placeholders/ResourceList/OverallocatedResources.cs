/*
 * Lists resources, taken from the current file's assignments, for which IsWork() holds and
 * Peak.Percent is strictly greater than MaxUnits.Percent, in ascending ID order; for example, a
 * peak of 150 against 100 qualifies, but 100 against 100 does not.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList
{
    public class OverallocatedResources : AbstractResourceList
    {
        public override string PlaceholderName => "###OVERALLOCATED_RESOURCES_LIST###";

        protected override Resource[] GetResources()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllAssignments()
                .Where(ra => ra.Resource != null)
                .Select(ra => ra.Resource)
                .Distinct()
                .Where(resource => resource.IsWork() && resource.Peak.Percent > resource.MaxUnits.Percent)
                .OrderBy(resource => resource.ID).ToArray();
        }
    }
}
