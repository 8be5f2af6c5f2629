/*
 * Drives Form1 in a fresh folder holding the sample card and a mode 1 configuration. It clicks
 * Read three times: with the card, after removing it, and with malformed card JSON. Each time it
 * checks the text, the photo and the log written beside the test binaries.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MyKad_Reading.Tests
{
    /// <summary>
    /// Tests in this collection run one at a time, which matters because this one changes the
    /// process-wide current directory.
    /// </summary>
    [Collection("display")]
    public class Form1Tests
    {
        [Fact]
        public void ReadShowsCardNoCardAndFailure()
        {
            string dir = ProgramTests.Folder(true, "mode:1\nimagePath1:");
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "key_validation.log");
            // Removing the old log leaves only this run's entries for the last assertions.
            File.Delete(log);
            string cwd = Directory.GetCurrentDirectory();
            // Relative paths such as card.json below then resolve in the test folder, and the
            // finally block restores the old directory.
            Directory.SetCurrentDirectory(dir);
            try
            {
                using (var form = new Form1())
                {
                    form.Show();
                    Button read = form.Controls.OfType<Button>().Single();
                    TextBox info = form.Controls.OfType<TextBox>().Single();
                    PictureBox photo = form.Controls.OfType<PictureBox>().Single();

                    read.PerformClick();
                    Assert.Contains("900517145678", info.Text);
                    Assert.Contains("17/05/1990", info.Text);
                    Assert.NotNull(photo.Image);

                    File.Delete("card.json");
                    read.PerformClick();
                    Assert.Equal("No card found.", info.Text);
                    Assert.Null(photo.Image);

                    File.WriteAllText("card.json", "{ not json");
                    read.PerformClick();
                    Assert.Contains("Invalid", info.Text);
                    string written = File.ReadAllText(log);
                    Assert.Contains("ap.dc NOT found", written);
                    Assert.Contains("Read: JsonReaderException - " + info.Text, written);
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }
        }
    }
}
