/*
 * Reports the open file's risk-management switch, answering false when no file is loaded.
 */
namespace GarnoRen.src.Messages
{
    public class IsRiskManagementEnabled : AbstractFlagMessageHandler
    {
        public override string Name { get { return "IsRiskManagementEnabled"; } }

        protected override bool GetFlagValue()
        {
            return ErixLocalBridge.LocalApp.CurrentMppFile?.RiskManagement.Enabled ?? false;
        }
    }
}
