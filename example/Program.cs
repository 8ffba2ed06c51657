// Does the host application's part: an ILocalApp over a project file, Setup, one bridge URL in and
// the reply's JSON out. The sign-in is a plain stand-in: an email given counts as signed in.
using System;
using GarnoRen.src;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.example
{
    public class ConsoleApp : ILocalApp
    {
        public ConsoleApp(MPPFile mppFile, string email)
        {
            CurrentMppFile = mppFile;
            UpsEmail = email;
        }

        public bool IsSignedIn => !string.IsNullOrEmpty(UpsEmail);

        public string UpsEmail { get; }

        public MPPFile CurrentMppFile { get; }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: URL [PROJECT.json] [EMAIL]");
                return 2;
            }
            var mppFile = args.Length > 1 ? new MPPFile(args[1]) : null;
            ErixLocalBridge.Setup(new ConsoleApp(mppFile, args.Length > 2 ? args[2] : null));

            if (!ErixLocalBridge.IsLocalBridgeUrl(args[0]))
            {
                Console.Error.WriteLine("not a bridge URL: " + args[0]);
                return 1;
            }
            var reply = ErixLocalBridge.HandleMessageFromErix(args[0]);
            Console.WriteLine(reply == null ? "null" : reply.ToJson());
            return 0;
        }
    }
}
