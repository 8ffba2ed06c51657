/*
 * Lists tasks flagged critical, skipping the task with UniqueID 0, null tasks and summary tasks,
 * in GetAllTasks order.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class CriticalTasks : AbstractTaskList
    {
        public override string PlaceholderName { get { return "###CRITICAL_TASKS_LIST###"; } }

        protected override Task[] GetTasks()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && !task.Summary.Bool && task.Critical.Bool).ToArray();
        }
    }
}
