/*
 * Reads command-line switches into static path fields and a no-questions flag, then starts the
 * Windows Forms message loop with Form1. Each path switch takes the following argument as its
 * value, normalized to end in a backslash.
 */
using System;
using System.Windows.Forms;

namespace BBLegendsLikerToMoveItMoveIt
{
    static class Program
    {
        internal static string Original, ExtractTo;
        internal static string MergeStrings, MergeOutput;

        internal static string DigiStrings, DigiLess, DigiOutput;

        internal static bool NoQuestions = false;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Switches are read only when there are at least two arguments, so a lone "-nq" is
            // ignored; unknown arguments are skipped.
            if (args.Length > 1)
            {
                for (int i = 0; i < args.Length; ++i)
                {
                    // Advances the shared loop index so the value is not read again as a switch;
                    // if the switch is the last argument, the field becomes null.
                    string nextPath()
                    {
                        ++i;
                        return (args.Length > i) ? normalizedPath(args[i]) : null;
                    }

                    string arg = args[i];

                    switch (arg)
                    {
                        case "-nq":
                            NoQuestions = true;
                            break;

                        case "-orig":
                            Original = nextPath();
                            break;

                        case "-extractto":
                            ExtractTo = nextPath();
                            break;

                        case "-mergestrs":
                            MergeStrings = nextPath();
                            break;

                        case "-mergeoutput":
                            MergeOutput = nextPath();
                            break;

                        case "-digistrs":
                            DigiStrings = nextPath();
                            break;

                        case "-digiless":
                            DigiLess = nextPath();
                            break;

                        case "-digioutput":
                            DigiOutput = nextPath();
                            break;
                    }
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }

        /// <summary>
        /// Appends a trailing backslash unless one is present, e.g. "C:\out" becomes "C:\out\"; an
        /// empty string throws IndexOutOfRangeException.
        /// </summary>
        internal static string normalizedPath(string path)
        {
            var l = path[path.Length - 1];
            return (l == '\\') ? path : path + '\\';
        }
    }
}
