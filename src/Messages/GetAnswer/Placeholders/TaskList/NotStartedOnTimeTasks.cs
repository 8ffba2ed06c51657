/*
 * Collects non-summary tasks with zero percent complete whose Start.Date is at or before
 * DateTime.Now, meaning tasks due to have begun that show no progress.
 */
using System;
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class NotStartedOnTimeTasks : AbstractTaskList
    {
        public override string PlaceholderName => "###NOTSTARTEDONTIME_TASKS_LIST###";

        protected override Task[] GetTasks()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && !task.Summary.Bool && IsNotStartedOnTimeTask(task)).ToArray();
        }

        private static bool IsNotStartedOnTimeTask(Task task)
        {
            // Any progress, even 1 percent, excludes the task before its start is looked at.
            if (task.PercentComplete.Percent != 0)
            {
                return false;
            }

            return task.Start.Date <= DateTime.Now;
        }
    }
}
