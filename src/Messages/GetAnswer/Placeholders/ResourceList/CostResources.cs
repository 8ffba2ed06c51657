/*
 * Lists resources of type COST from the current file in ascending ID order. The IsNull and Name
 * checks come first, and && short-circuits, so entries that fail them are never asked for their
 * Type.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList
{
    public class CostResources : AbstractResourceList
    {
        public override string PlaceholderName => "###COST_RESOURCES_LIST###";

        protected override Resource[] GetResources()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllResources().Cast<Resource>()
                .Where(resource => !resource.IsNull && !string.IsNullOrEmpty(resource.Name) && resource.Type.ResourceType == MPPResourceTypeEnum.COST)
                .OrderBy(resource => resource.ID).ToArray();
        }
    }
}
