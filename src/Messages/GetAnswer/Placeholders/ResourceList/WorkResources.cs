/*
 * Lists resources of type WORK from the current file in ascending ID order. Entries flagged IsNull
 * or with an empty Name are filtered out first, and && short-circuits, so their Type is never
 * read.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList
{
    public class WorkResources : AbstractResourceList
    {
        public override string PlaceholderName => "###WORK_RESOURCES_LIST###";

        protected override Resource[] GetResources()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllResources().Cast<Resource>()
                .Where(resource => !resource.IsNull && !string.IsNullOrEmpty(resource.Name) && resource.Type.ResourceType == MPPResourceTypeEnum.WORK)
                .OrderBy(resource => resource.ID).ToArray();
        }
    }
}
