/*
 * Lists every resource in the current file that is not flagged IsNull and has a non-empty Name, in
 * ascending ID order, and lets the resource-list base class format each one.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList
{
    public class AllResources : AbstractResourceList
    {
        public override string PlaceholderName => "###ALL_RESOURCES_LIST###";

        protected override Resource[] GetResources()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllResources().Cast<Resource>()
                .Where(resource => !resource.IsNull && !string.IsNullOrEmpty(resource.Name))
                .OrderBy(resource => resource.ID).ToArray();
        }
    }
}
