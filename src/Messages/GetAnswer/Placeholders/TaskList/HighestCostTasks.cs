/*
 * Lists tasks that have a cost, highest first, each shown as its cost text followed by its name.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;
using System.Net;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class HighestCostTasks : AbstractTaskList
    {
        public override string PlaceholderName { get { return "###HIGHESTCOST_TASKS_LIST###"; } }

        protected override Task[] GetTasks()
        {
            // OrderByDescending is stable, so equal costs keep GetAllTasks order.
            return ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && !task.Summary.Bool && task.Cost != null).OrderByDescending(task => task.Cost.Cost).ToArray();
        }

        /// <summary>
        /// For cost text 1200 and name A&amp;B the item reads "1200 - A&amp;amp;B"; a null name
        /// leaves "1200 - ".
        /// </summary>
        protected override string GetFormattedTask(Task task)
        {
            // Cost and name are encoded together; backslashes become entities, as in the base
            // formatter.
            return WebUtility.HtmlEncode(string.Format("{0} - {1}", task.Cost.ToString(), task.Name)).Replace("\\", "&bsol;");
        }
    }
}
