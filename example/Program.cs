/*
 * Dispatches the command line by its first argument to one of three hosts and returns 0 once that
 * host's Run has come back. An unknown or missing mode, or "sim" without its records file, prints
 * the usage line and returns 2.
 */
using System;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// The start: plays the native host's part for each tool.
    ///   sim records.csv [unit exponents]
    ///   sfc [chart.xml|chart.st]
    ///   st [program.st] [symbols.txt]
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            string mode = args.Length > 0 ? args[0] : "";
            switch (mode)
            {
                case "sim":
                    // "sim" alone has nothing to run on, so the break drops to the usage line.
                    // "sfc" and "st" pass null for any path left out.
                    if (args.Length < 2)
                    {
                        break;
                    }
                    // Every argument after the records path, from index 2 on, goes to ParseUnits
                    // as the unit exponents.
                    SimHost.Run(args[1], SimHost.ParseUnits(args, 2));
                    return 0;
                case "sfc":
                    SfcHost.Run(args.Length > 1 ? args[1] : null);
                    return 0;
                case "st":
                    StHost.Run(args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null);
                    return 0;
            }
            Console.Error.WriteLine("usage: Example.exe sim records.csv [unit exponents] | sfc [chart.xml|chart.st] | st [program.st] [symbols.txt]");
            return 2;
        }
    }
}
