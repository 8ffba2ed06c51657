/*
 * Collects non-summary tasks flagged Unassigned whose Work.Work is exactly 0, so an unassigned
 * task that carries any work is left out.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class UnassignedTasks : AbstractTaskList
    {
        public override string PlaceholderName => "###UNASSIGNED_TASKS_LIST###";

        protected override Task[] GetTasks()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && !task.Summary.Bool && task.Unassigned && task.Work.Work == 0).ToArray();
        }
    }
}
