/*
 * An exception with no data of its own, whose GetHtmlAnswer returns a fixed HTML paragraph asking
 * the user to update and retry.
 */
using System;

namespace GarnoRen.src.Exceptions
{
    public class NotAvailableInCurrentAppVersionException : Exception
    {
        public string GetHtmlAnswer()
        {
            return "<p>This question requires the latest version of our application.<br /><br />Please <a href=\"https://www.vendor.example/download/\">update your application</a> and try again!</p>";
        }
    }
}
