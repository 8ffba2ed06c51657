/*
 * Lists resources of type MATERIAL from the current file, sorted by ascending ID. Entries flagged
 * IsNull or with an empty Name are dropped first, and && short-circuits, so their Type is never
 * read.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList
{
    public class MaterialResources : AbstractResourceList
    {
        public override string PlaceholderName => "###MATERIAL_RESOURCES_LIST###";

        protected override Resource[] GetResources()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllResources().Cast<Resource>()
                .Where(resource => !resource.IsNull && !string.IsNullOrEmpty(resource.Name) && resource.Type.ResourceType == MPPResourceTypeEnum.MATERIAL)
                .OrderBy(resource => resource.ID).ToArray();
        }
    }
}
