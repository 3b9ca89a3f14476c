using System.Drawing;
using System.Windows.Forms;

namespace GTPacker
{
    /// <summary>
    /// The small window shown while a slideshow runs. It shows the map line being sent; closing
    /// it ends the slideshow.
    /// </summary>
    public class Slidshow : Form
    {
        private Label labelLine;

        public Slidshow()
        {
            labelLine = new Label();
            labelLine.Dock = DockStyle.Fill;
            labelLine.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(labelLine);
            ClientSize = new Size(600, 60);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Slideshow";
        }

        public void showLine(string line)
        {
            labelLine.Text = line.Trim();
        }
    }
}
