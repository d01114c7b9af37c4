using System;

namespace Host
{
    /// <summary>
    /// Does the native engine's part for the libraries: one short command per job.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            switch (args.Length == 0 ? "" : args[0])
            {
                default:
                    Console.WriteLine("usage: Host <command> [arguments]");
                    return 1;
            }
        }
    }
}
