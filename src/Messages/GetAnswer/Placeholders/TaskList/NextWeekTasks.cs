/*
 * Collects tasks whose Finish.Date falls in a local-time window from a Sunday at midnight to the
 * following Saturday at 23:59:59. The order of GetAllTasks is kept.
 */
using System;
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class NextWeekTasks : AbstractTaskList
    {
        public override string PlaceholderName => "###NEXTWEEK_TASKS_LIST###";

        protected override Task[] GetTasks()
        {
            MPPFile mpp = ErixLocalBridge.LocalApp.CurrentMppFile;

            DateTime nwSunday;
            DateTime nwSaturday;

            GetNextWeekDates(out nwSunday, out nwSaturday);

            return mpp.GetAllTasks().Cast<Task>()
                .Where(task => task.UniqueID != 0 && !task.IsNull && (task.Finish.Date >= nwSunday && task.Finish.Date <= nwSaturday)).ToArray();
        }

        private static void GetNextWeekDates(out DateTime sunday, out DateTime saturday)
        {
            sunday = DateTime.Now.Date;
            // For example, on a Wednesday (3) diff is -3 and becomes 4, giving the Sunday four
            // days ahead; on a Sunday diff stays 0, so the window starts today.
            int diff = 0 - (int)(DateTime.Now.DayOfWeek);
            if (diff < 0)
            {
                diff += 7;
            }
            sunday = sunday.AddDays(diff);
            // Adding seven days and taking off one second ends the window at the last second of
            // Saturday, which keeps the next Sunday out.
            saturday = sunday.AddDays(7).AddSeconds(-1);
        }
    }
}
