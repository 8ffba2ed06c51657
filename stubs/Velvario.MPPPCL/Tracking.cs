// Stand-in for the host application's error reporting: writes the exception to standard error.
using System;

namespace Velvario.MPPPCL.src.support.Tracking
{
    public static class Tracking
    {
        public static void TrackError(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }
}
