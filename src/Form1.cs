/*
 * Runs three batch text jobs, either from buttons on a form or all at once when
 * Program.NoQuestions is set, in which case the form closes afterwards. Each job gets its folders
 * through folder, which fills Program's static path fields, so a folder asked for once is reused
 * by later jobs. Each job then turns every file in one folder into a file of the same name in
 * another. Extract lists the quoted strings of each original, one per line. Merge puts such lines
 * back into the quotes in order. Digi keeps only the lines of a file that its namesake in a second
 * folder lacks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BBLegendsLikerToMoveItMoveIt
{
    public class Form1 : Form
    {
        // A string is the text between two double quotes on one line.
        private static readonly Regex quoted = new Regex("\"([^\"\r\n]*)\"");

        // One char a byte, so that text is written back byte for byte.
        private static readonly Encoding bytes = Encoding.GetEncoding(28591);

        private static readonly string[] titles = { "Extract", "Merge", "Digi" };
        private static readonly Func<bool>[] jobs = { extract, merge, digi };

        public Form1()
        {
            // Copying jobs[i] into job gives each click handler its own job; a lambda capturing i
            // would see i equal to jobs.Length once the loop ends.
            for (int i = 0; i < jobs.Length; ++i)
            {
                var job = jobs[i];
                var button = new Button { Text = titles[i], Left = 80 * i };
                button.Click += (sender, e) =>
                {
                    if (job())
                    {
                        MessageBox.Show("Done.");
                    }
                };
                Controls.Add(button);
            }

            Shown += (sender, e) =>
            {
                // Runs the jobs in order without dialogs. A job whose folder was not given stops
                // in folder and writes nothing.
                if (Program.NoQuestions)
                {
                    Array.ForEach(jobs, job => job());
                    Close();
                }
            };
        }

        /// <summary>
        /// Asks for a folder that was not given, unless -nq was. False when there is still none.
        /// </summary>
        private static bool folder(ref string path)
        {
            if (path == null && !Program.NoQuestions)
            {
                using (var dialog = new FolderBrowserDialog())
                {
                    path = (dialog.ShowDialog() == DialogResult.OK) ? Program.normalizedPath(dialog.SelectedPath) : null;
                }
            }
            return path != null;
        }

        // Writes, under the name of each file directly in input, the text that make gives for it.
        private static bool each(string input, string output, Func<string, string> make)
        {
            // Paths are joined by plain concatenation, so input and output must already end in a
            // separator.
            foreach (var name in Directory.GetFiles(input).Select(Path.GetFileName))
            {
                File.WriteAllText(output + name, make(name), bytes);
            }
            return true;
        }

        private static bool extract()
        {
            return folder(ref Program.Original) && folder(ref Program.ExtractTo) && each(Program.Original, Program.ExtractTo,
                name => string.Concat(quoted.Matches(File.ReadAllText(Program.Original + name, bytes)).Cast<Match>()
                    .Select(m => m.Groups[1].Value + "\n")));
        }

        private static bool merge()
        {
            return folder(ref Program.Original) && folder(ref Program.MergeStrings) && folder(ref Program.MergeOutput)
                && each(Program.Original, Program.MergeOutput, name =>
                {
                    var strings = File.ReadAllLines(Program.MergeStrings + name, bytes);
                    // n counts the lines used so far. With two lines and three quoted strings, the
                    // first two strings are replaced and the third stays as it was; extra lines
                    // are ignored.
                    int n = 0;
                    return quoted.Replace(File.ReadAllText(Program.Original + name, bytes),
                        m => (n < strings.Length) ? '"' + strings[n++] + '"' : m.Value);
                });
        }

        private static bool digi()
        {
            return folder(ref Program.DigiStrings) && folder(ref Program.DigiLess) && folder(ref Program.DigiOutput)
                && each(Program.DigiStrings, Program.DigiOutput, name =>
                {
                    var less = File.ReadAllLines(Program.DigiLess + name, bytes);
                    // Every line found anywhere in the less file is dropped, repeats included:
                    // lines a, b, a minus a leave only b.
                    return string.Concat(File.ReadAllLines(Program.DigiStrings + name, bytes)
                        .Where(line => !less.Contains(line)).Select(line => line + "\n"));
                });
        }
    }
}
