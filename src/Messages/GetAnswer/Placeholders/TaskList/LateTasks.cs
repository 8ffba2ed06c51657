/*
 * Lists tasks whose status type is Late, skipping the task with UniqueID 0 and null tasks; summary
 * tasks are kept, unlike the completed and critical lists.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class LateTasks : AbstractTaskList
    {
        public override string PlaceholderName { get { return "###LATE_TASKS_LIST###"; } }

        protected override Task[] GetTasks()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && task.Status.StatusType == MPPStatusTypeEnum.Late).ToArray();
        }
    }
}
