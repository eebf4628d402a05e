// Stand-in for MetroFramework: a plain Windows Forms form that draws its title in the top band
// of the client area, as the Metro forms do.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework.Forms
{
    public enum MetroFormBorderStyle
    {
        None,
        FixedSingle
    }

    public class MetroForm : Form
    {
        private bool resizable = true;

        public MetroForm()
        {
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
        }

        /// <summary>
        /// Kept as set; a window manager decides whether the window can be dragged.
        /// </summary>
        public bool Movable { get; set; } = true;

        public bool Resizable
        {
            get { return resizable; }
            set
            {
                resizable = value;
                FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
                MaximizeBox = value;
            }
        }

        public MetroFormBorderStyle BorderStyle { get; set; } = MetroFormBorderStyle.None;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font titleFont = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Regular, GraphicsUnit.Point))
            {
                e.Graphics.DrawString(Text, titleFont, Brushes.Black, 20, 20);
            }
            if (BorderStyle == MetroFormBorderStyle.FixedSingle)
                e.Graphics.DrawRectangle(Pens.Gray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
