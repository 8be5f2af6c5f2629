/*
 * Shows a window whose Read button reads the card through wyTechSDK.readMyKad with the dobFormat
 * setting and fills a photo box and a text box from the result. A null result clears the photo and
 * shows a no-card message, and an exception is logged and its message shown instead.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using myKad;

namespace MyKad_Reading
{
    /// <summary>
    /// Reads the card in the reader on each click of Read and shows its photo and details.
    /// </summary>
    public class Form1 : Form
    {
        private readonly Button buttonRead = new Button { Text = "Read", Dock = DockStyle.Top };
        private readonly PictureBox pictureBoxPhoto = new PictureBox { Dock = DockStyle.Left, Width = 120, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly TextBox textBoxInfo = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };

        public Form1()
        {
            // The title is the type name, Form1, which a window-mode test looks up by name.
            Text = GetType().Name;
            ClientSize = new Size(480, 200);
            // Docking runs in reverse order of adding, so the Fill box added first only takes the
            // room left by the top button and the left photo.
            Controls.Add(textBoxInfo);
            Controls.Add(pictureBoxPhoto);
            Controls.Add(buttonRead);
            buttonRead.Click += buttonRead_Click;
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            KeyValidationLog.WriteApDcState("Read");
            try
            {
                MYKadData mKadData = wyTechSDK.readMyKad(true, Program.getSetting("dobFormat"));
                pictureBoxPhoto.Image = mKadData?.fullImage == null ? null : Image.FromStream(new MemoryStream(mKadData.fullImage));
                textBoxInfo.Text = mKadData == null ? "No card found."
                    : string.Format("IC: {0}\r\nName: {1}\r\nDate of birth: {2}\r\nAddress: {3}", mKadData.IC, mKadData.Name, mKadData.DOB, mKadData.Address);
            }
            catch (Exception ex)
            {
                KeyValidationLog.WriteException("Read", ex);
                textBoxInfo.Text = ex.Message;
            }
        }
    }
}
