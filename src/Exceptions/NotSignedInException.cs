/*
 * MyTasks throws this when there is no sign-in or no email; it returns fixed HTML.
 */
namespace GarnoRen.src.Exceptions
{
    public class NotSignedInException : System.Exception
    {
        public string GetHtmlAnswer()
        {
            return "<p>This questions requires you to be signed in!</p>";
        }
    }
}
