/*
 * Stores the settings in Config.ini beside the executable as UTF-8 text, one "[key]value" line per
 * setting. SaveConfig rewrites the whole file from Program's static fields. LoadConfig reads it
 * back into those fields and ignores unknown lines.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace AutoBackup
{
    public class Utils
    {
        public static string ReadText(string path)
        {
            // Decodes as UTF-8, the same encoding that WriteToTxt uses.
            StreamReader streamReader = new StreamReader(path, Encoding.UTF8);
            string result = streamReader.ReadToEnd();
            streamReader.Close();
            streamReader.Dispose();
            return result;
        }

        public static void WriteToTxt(string str, string path)
        {
            // append is false, so the file is replaced rather than extended.
            StreamWriter streamWriter = new StreamWriter(path, false, Encoding.UTF8);
            streamWriter.Write(str);
            streamWriter.Flush();
            streamWriter.Close();
            streamWriter.Dispose();
        }

        public static void LoadConfig()
        {
            // Any failure, such as a missing file on first run, is swallowed. Fields not found in
            // the file keep their previous values.
            try
            {
                // RemoveEmptyEntries drops blank lines, including the empty piece after the
                // trailing newline that SaveConfig writes.
                string[] lines = Utils.ReadText(Application.StartupPath + "\\Config.ini").Split(new string[]
                {
                    Environment.NewLine
                }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines)
                {
                    // Keys are found anywhere in the line and tested in this fixed order. The
                    // value is everything after the line's first ']', so "[time]02:30" yields
                    // "02:30". A repeated key keeps its last value.
                    if (line.IndexOf("[database1]") != -1)
                    {
                        Program.database1 = line.Substring(line.IndexOf("]") + 1);
                    }
                    else if (line.IndexOf("[database2]") != -1)
                    {
                        Program.database2 = line.Substring(line.IndexOf("]") + 1);
                    }
                    else if (line.IndexOf("[database3]") != -1)
                    {
                        Program.database3 = line.Substring(line.IndexOf("]") + 1);
                    }
                    else if (line.IndexOf("[database4]") != -1)
                    {
                        Program.database4 = line.Substring(line.IndexOf("]") + 1);
                    }
                    else if (line.IndexOf("[database5]") != -1)
                    {
                        Program.database5 = line.Substring(line.IndexOf("]") + 1);
                    }
                    else if (line.IndexOf("[database6]") != -1)
                    {
                        Program.database6 = line.Substring(line.IndexOf("]") + 1);
                    }
                    else if (line.IndexOf("[time]") != -1)
                    {
                        Program.time = line.Substring(line.IndexOf("]") + 1);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void SaveConfig()
        {
            // Writes all seven keys, each followed by Environment.NewLine, which is the same
            // separator LoadConfig splits on.
            Utils.WriteToTxt(string.Concat(new string[]
            {
                "[database1]",
                Program.database1,
                Environment.NewLine,
                "[database2]",
                Program.database2,
                Environment.NewLine,
                "[database3]",
                Program.database3,
                Environment.NewLine,
                "[database4]",
                Program.database4,
                Environment.NewLine,
                "[database5]",
                Program.database5,
                Environment.NewLine,
                "[database6]",
                Program.database6,
                Environment.NewLine,
                "[time]",
                Program.time,
                Environment.NewLine
            }), Application.StartupPath + "\\Config.ini");
        }
    }
}
