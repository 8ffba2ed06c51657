/*
 * Answers the IsSignedIn message with the host application's sign-in state.
 */
namespace GarnoRen.src.Messages
{
    public class IsSignedIn : AbstractFlagMessageHandler
    {
        public override string Name { get { return "IsSignedIn"; } }

        protected override bool GetFlagValue()
        {
            return ErixLocalBridge.LocalApp.IsSignedIn;
        }
    }
}
