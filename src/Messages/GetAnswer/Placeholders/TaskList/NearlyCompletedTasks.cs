using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    /// <summary>
    /// Lists tasks at 80 percent or more that are not yet complete.
    /// </summary>
    public class NearlyCompletedTasks : AbstractTaskList
    {
        public override string PlaceholderName => "###NEARLYCOMPLETED_TASKS_LIST###";

        protected override Task[] GetTasks()
        {
            // Summary tasks are not filtered here, unlike most other task lists.
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && task.PercentComplete.Percent >= 80 && !task.PercentComplete.IsCompleted).ToArray();
        }
    }
}
