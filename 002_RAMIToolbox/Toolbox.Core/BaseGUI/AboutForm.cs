using System.Drawing;
using System.Windows.Forms;

namespace Toolbox.Core.BaseGUI
{
    /// <summary>
    /// Modal "about" window of an add-in: image, title, description, version, contact and authors.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm(string title, string description, string version, string contact, string authors, Bitmap image)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 240);

            // 24-bit images are not drawn by every PictureBox implementation, so a 32-bit copy is shown.
            var picture = new PictureBox
            {
                Image = image != null ? new Bitmap(image) : null,
                Location = new Point(12, 12),
                Size = new Size(96, 96),
                SizeMode = PictureBoxSizeMode.Zoom
            };
            var text = new Label
            {
                Text = title + "\n\n" + description + "\n\n" + version + "\n" + contact + "\n" + authors,
                Location = new Point(120, 12),
                Size = new Size(288, 180)
            };
            var ok = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Location = new Point(333, 205)
            };
            Controls.AddRange(new Control[] { picture, text, ok });
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
