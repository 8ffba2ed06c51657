/*
 * A placeholder whose text is the current file's currency name followed by its symbol in
 * parentheses.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectCurrency : AbstractPlaceholder
    {
        public override string PlaceholderName => "###PROJECT_CURRENCY###";

        public override string GetValue()
        {
            MPPFile mpp = ErixLocalBridge.LocalApp.CurrentMppFile;
            // For example, currency name N and symbol S give "N (S)"; CurrencySettings is read
            // twice from the same file.
            return $"{mpp.CurrencySettings.getCurrencyName()} ({mpp.CurrencySettings.CurrencySymbol})";
        }
    }
}
