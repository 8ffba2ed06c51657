/*
 * Carries the email for which no task matched, so the caller can show an HTML paragraph that names
 * that email.
 */
using System;

namespace GarnoRen.src.Exceptions
{
    public class NoTasksFoundForEmailException : Exception
    {
        public readonly string Email;

        public NoTasksFoundForEmailException(string email)
        {
            Email = email;
        }

        public string GetHtmlAnswer()
        {
            return $"<p>No tasks found for resource with email '{Email}'!</p>";
        }
    }
}
