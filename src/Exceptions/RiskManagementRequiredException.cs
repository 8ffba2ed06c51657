/*
 * An exception whose GetHtmlAnswer returns fixed HTML telling the user to enable Risk Management
 * under File, Options, and linking to more information.
 */
namespace GarnoRen.src.Exceptions
{
    public class RiskManagementRequiredException : System.Exception
    {
        public string GetHtmlAnswer()
        {
            return "<p>This question requires <b>Risk Management System</b> to be enabled!</p><p>Go to File -> Options -> Risk Management to enable it and start assigning risk levels to your tasks!</p><p><a href=\"https://www.vendor.example/articles/risk-management/\">Click here for more info!</a></p>";
        }
    }
}
