/*
 * Lists tasks whose risk field text equals the third default risk level. GetTasks must set
 * m_HighRiskLevel before the filter calls IsHighRiskTask; summary tasks are not excluded here.
 */
using System.Linq;
using Velvario.MPPPCL.Mpp;
using GarnoRen.src.Exceptions;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class HighRiskTasks : AbstractTaskList
    {
        public override string PlaceholderName { get { return "###HIGHRISK_TASKS_LIST###"; } }

        private string m_HighRiskLevel = string.Empty;

        protected override Task[] GetTasks()
        {
            var currentMppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            // Risk management switched off or no risk field (-1) throws, and GetAnswer turns it
            // into that exception's HTML answer.
            if (!currentMppFile.RiskManagement.Enabled || currentMppFile.RiskManagement.RiskFieldId == -1)
            {
                throw new RiskManagementRequiredException();
            }
            m_HighRiskLevel = currentMppFile.RiskManagement.GetDefaultRiskLevels()[2];
            return currentMppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0 && !task.IsNull && IsHighRiskTask(task)).ToArray();
        }

        private bool IsHighRiskTask(Task task)
        {
            var value = MPPFields.GetTaskPropertyValue(task.ParentFile.RiskManagement.RiskFieldId, task) as string;
            // Non-string or empty field values count as not high risk; other values must match
            // exactly, case included.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            return value == m_HighRiskLevel;
        }
    }
}
