/*
 * Collects the current file's tasks that have at least one assignment whose resource email matches
 * UpsEmail, comparing without regard to case under the current culture. Summary tasks are not
 * filtered out. Before the file is read, it throws NotSignedInException when the app reports no
 * sign-in or an empty email. After filtering, it throws NoTasksFoundForEmailException when nothing
 * matched, so callers never receive an empty array.
 */
using System;
using System.Linq;
using Velvario.MPPPCL.Mpp;
using GarnoRen.src.Exceptions;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class MyTasks : AbstractTaskList
    {
        public override string PlaceholderName => "###MY_TASKS_LIST###";

        protected override Task[] GetTasks()
        {
            if (!ErixLocalBridge.LocalApp.IsSignedIn || string.IsNullOrEmpty(ErixLocalBridge.LocalApp.UpsEmail))
            {
                throw new NotSignedInException();
            }

            Task[] myTasks = ErixLocalBridge.LocalApp.CurrentMppFile.GetAllTasks()
                .Cast<Task>()
                .Where(task => task.UniqueID != 0 && !task.IsNull && task.ResourceAssignments.Cast<ResourceAssignment>().Any(ra => HasEmail(ra.Resource, ErixLocalBridge.LocalApp.UpsEmail)))
                .ToArray();

            if (myTasks.Count() == 0)
            {
                throw new NoTasksFoundForEmailException(ErixLocalBridge.LocalApp.UpsEmail);
            }

            return myTasks;
        }

        private static bool HasEmail(Resource resource, string email)
        {
            // A null resource, or one with no email, never matches, so unassigned slots cannot
            // throw here.
            if (string.IsNullOrEmpty(resource?.EmailAddress))
            {
                return false;
            }

            return resource.EmailAddress.Equals(email, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
