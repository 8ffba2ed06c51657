/*
 * Lists tasks whose percent complete counts as completed, skipping the task with UniqueID 0, null
 * tasks and summary tasks; order follows GetAllTasks.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class CompletedTasks : AbstractTaskList
    {
        public override string PlaceholderName { get { return "###COMPLETED_TASKS_LIST###"; } }

        protected override Task[] GetTasks()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && !task.Summary.Bool && task.PercentComplete.IsCompleted).ToArray();
        }
    }
}
