/*
 * Collects milestone tasks from the current file, skipping UniqueID 0, IsNull entries and summary
 * tasks, and keeps the order in which GetAllTasks yields them.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class Milestones : AbstractTaskList
    {
        public override string PlaceholderName => "###MILESTONE_TASKS_LIST###";

        protected override Task[] GetTasks()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && !task.Summary.Bool && task.Milestone.Bool).ToArray();
        }
    }
}
