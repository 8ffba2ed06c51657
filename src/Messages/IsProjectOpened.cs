/*
 * Reports whether a project with content is open: the flag is true only when a file is loaded and
 * has a task whose UniqueID is not 0.
 */
using System;
using System.Linq;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages
{
    public class IsProjectOpened : AbstractFlagMessageHandler
    {
        public override string Name { get { return "IsProjectOpened"; } }

        protected override bool GetFlagValue()
        {
            var mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            return mppFile != null && !IsEmptyProject(mppFile);
        }

        private static bool IsEmptyProject(MPPFile mppFile)
        {
            try
            {
                if (mppFile == null)
                {
                    return true;
                }
                var tasks = mppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0).ToArray();
                return tasks.Length == 0;
            }
            catch (Exception)
            {
                // Any failure while reading tasks counts as an empty project, so the flag becomes
                // false rather than the message failing.
                return true;
            }
        }
    }
}
