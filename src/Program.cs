/*
 * Reads the mode setting from configuration.txt to pick a startup path: one of several forms is
 * run, or for mode "00" one card is read with no window, the full image is optionally saved, and
 * the result is written as JSON to mykadresult.txt. Each getSetting call reopens and rescans the
 * file.
 */
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using myKad;

namespace MyKad_Reading
{
    static class Program
    {
        /// <summary>
        /// Reads configuration.txt from the working directory on every call; each line is tag:value
        /// split on every colon.
        /// </summary>
        public static string getSetting(string tag)
        {
            string val = "";
            using (StreamReader sr = new StreamReader("configuration.txt"))
            {
                while ((val = sr.ReadLine()) != null)
                {
                    Console.WriteLine(val);
                    // Splitting on every colon keeps only the text between the first and second
                    // colon, which is why path values are stored with ';' and turned back into ':'
                    // before saving. A matching line with no colon throws on tag_val[1].
                    string[] tag_val = val.Split(':');
                    if (tag_val[0] == tag)
                        return tag_val[1];
                }
            }
            // With no matching tag callers get an empty string, as for a tag with no value.
            return "";
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Any unmatched mode, including a missing or empty one, falls through to
            // FloatingWindows.
            if (getSetting("mode") == "1")
            {
                Application.Run(new Form1());
            }
            else if (getSetting("mode") == "9")
            {
                Application.Run(new Form2());
            }
            else if (getSetting("mode") == "8")
            {
                Application.Run(new FloatingWindows2());
            }
            else if (getSetting("mode") == "00")
            {
                // Clearing the old result first means a failed read leaves no stale file, since
                // the file is rewritten only when data comes back.
                File.Delete(@"mykadresult.txt");
                // The first argument is true only when imagePath1 is set.
                MYKadData mKadData = wyTechSDK.readMyKad(getSetting("imagePath1") != "", getSetting("dobFormat"));
                if (mKadData != null)
                {
                    if (mKadData.fullImage != null)
                    {
                        MemoryStream ms = new MemoryStream(mKadData.fullImage);
                        Image img = Image.FromStream(ms);
                        if (getSetting("imagePath1") != "")
                        {
                            // "1" saves as IC_full.jpg; any other value saves as PNG.
                            if (getSetting("image") == "1")
                                img.Save(getSetting("imagePath1").Replace(';', ':').TrimEnd('\\') + "/" + mKadData.IC + "_full.jpg", ImageFormat.Jpeg);
                            else
                                img.Save(getSetting("imagePath1").Replace(';', ':').TrimEnd('\\') + "/" + mKadData.IC + "_full.png", ImageFormat.Png);
                        }
                    }
                    string json = JsonConvert.SerializeObject(mKadData);
                    Console.WriteLine(json);
                    File.WriteAllText("mykadresult.txt", json);
                }
            }
            else
            {
                Application.Run(new FloatingWindows());
            }
        }
    }
}
