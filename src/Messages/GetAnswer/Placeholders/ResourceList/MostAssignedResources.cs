/*
 * Ranks resources that appear in at least one assignment, in descending order of Work.Span(), with
 * ties broken by ascending ID. Distinct removes repeats of a resource assigned several times,
 * judged by Resource's own equality. Resources whose Work is null are dropped before sorting,
 * because Span is called on Work.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList
{
    public class MostAssignedResources : AbstractResourceList
    {
        public override string PlaceholderName => "###MOSTASSIGNED_RESOURCES_LIST###";

        protected override Resource[] GetResources()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllAssignments()
                .Where(ra => ra.Resource != null)
                .Select(ra => ra.Resource)
                .Distinct()
                .Where(resource => resource.Work != null)
                .OrderByDescending(resource => resource.Work.Span())
                .ThenBy(resource => resource.ID).ToArray();
        }

        /// <summary>
        /// For example, work text W and base text N give "W - N".
        /// </summary>
        protected override string GetFormattedResource(Resource resource)
        {
            // The work, then the name as the base formatter encodes it.
            return $"{resource.Work} - {base.GetFormattedResource(resource)}";
        }
    }
}
