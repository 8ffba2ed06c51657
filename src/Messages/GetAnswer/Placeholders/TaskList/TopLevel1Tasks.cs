/*
 * Collects tasks at OutlineLevel 1 from the current file, skipping UniqueID 0 and IsNull entries;
 * summary tasks are not filtered out.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class TopLevel1Tasks : AbstractTaskList
    {
        public override string PlaceholderName => "###TOP_LEVEL1_TASKS_LIST###";

        protected override Task[] GetTasks()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && task.OutlineLevel == 1).ToArray();
        }
    }
}
