/*
 * Collects non-summary tasks whose ResourceNames.Count() is above 1, skipping UniqueID 0 and
 * IsNull entries, and keeps the order in which GetAllTasks yields them.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class MoreThan1ResourceTasks : AbstractTaskList
    {
        public override string PlaceholderName => "###MORETHAN1RES_TASKS_LIST###";

        protected override Task[] GetTasks()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && !task.Summary.Bool && task.ResourceNames.Count() > 1).ToArray();
        }
    }
}
