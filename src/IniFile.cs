/*
 * Keeps a key-value text file as a list of lines and finds a section header, then a key line
 * inside it, matching names without regard to case or surrounding spaces. Every Read and Write
 * loads the whole file again, and every Write saves the whole list back, so nothing is cached
 * between calls. The private helpers pass only line indexes to each other: FindSection gives the
 * header index, SectionEnd gives where that section stops, and FindKey searches between the two.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace DorneVia
{
    /// <summary>
    /// Reads and writes "[Section]" / "key=value" files (config.ini, the client's .cfg files) in managed code.
    /// Keys written or read without a section belong to the section named after the program.
    /// </summary>
    public class IniFile
    {
        private readonly string path;
        private static readonly string EXE = Assembly.GetExecutingAssembly().GetName().Name;

        public IniFile(string IniPath)
        {
            path = IniPath;
        }

        public string Read(string Key, string Section = null)
        {
            // A missing file gives an empty string, the same result as a missing key, so callers
            // cannot tell the two cases apart.
            if (!File.Exists(path))
                return "";

            List<string> lines = new List<string>(File.ReadAllLines(path));
            int index = FindKey(lines, Key, FindSection(lines, Section ?? EXE));
            if (index < 0)
                return "";

            string line = lines[index];
            // The value is everything after the first '=', trimmed, so "maxFPS = 60" returns "60"
            // and "a=b=c" returns "b=c".
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        public void Write(string Key, string Value, string Section = null)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int section = FindSection(lines, Section ?? EXE);
            int index = FindKey(lines, Key, section);

            if (index >= 0)
            {
                lines[index] = Key + "=" + Value;
            }
            else if (section >= 0)
            {
                // After the section's last line that isn't blank
                int end = SectionEnd(lines, section);
                // Worked example: for the lines [A], x=1, a blank line and [B], SectionEnd gives 3
                // and the blank line steps it back to 2. The new y=2 then lands after x=1, which
                // keeps the blank line before [B].
                while (end > section + 1 && lines[end - 1].Trim() == "")
                    end--;
                lines.Insert(end, Key + "=" + Value);
            }
            else
            {
                // Adds a blank separator before the new header unless the file is empty or already
                // ends with a blank line.
                if (lines.Count > 0 && lines[lines.Count - 1].Trim() != "")
                    lines.Add("");
                lines.Add("[" + (Section ?? EXE) + "]");
                lines.Add(Key + "=" + Value);
            }

            File.WriteAllLines(path, lines.ToArray());
        }

        public bool KeyExists(string Key, string Section = null)
        {
            // A key that is present with an empty value counts as absent.
            return Read(Key, Section).Length > 0;
        }

        // Index of the "[Section]" line, or -1
        private static int FindSection(List<string> lines, string Section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]") &&
                    string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        // Index of the next section's header, or the end of the file
        private static int SectionEnd(List<string> lines, int section)
        {
            int i = section + 1;
            // Any line whose first non-space character is '[' ends the section, even one without
            // the closing ']' that FindSection requires.
            while (i < lines.Count && !lines[i].TrimStart().StartsWith("["))
                i++;
            return i;
        }

        // Index of the "key=value" line inside the section, or -1
        private static int FindKey(List<string> lines, string Key, int section)
        {
            if (section < 0)
                return -1;

            int end = SectionEnd(lines, section);
            for (int i = section + 1; i < end; i++)
            {
                // The check equals > 0 skips lines that have no '=' or that start with '='.
                int equals = lines[i].IndexOf('=');
                if (equals > 0 && string.Equals(lines[i].Substring(0, equals).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
