/*
 * Answers the HasProjectInfoSupport message with a flag that is always true.
 */
namespace GarnoRen.src.Messages
{
    public class HasProjectInfoSupport : AbstractFlagMessageHandler
    {
        public override string Name { get { return "HasProjectInfoSupport"; } }

        protected override bool GetFlagValue()
        {
            return true;
        }
    }
}
