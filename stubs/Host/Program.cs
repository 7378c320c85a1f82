// Stand-in for starting the CAD program: Host <drawing file> opens the drawing and runs the
// plug-in's commands named on standard input.
using System;
using System.Reflection;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Host <drawing file>");
                return 1;
            }

            new Session(Assembly.Load("Solar"), Console.In, Console.Out).Run(args[0]);
            return 0;
        }
    }
}
