// Stand-in for MetroFramework: each Metro control is the Windows Forms control it stands for,
// with the Metro properties that the program's forms set. Font sizes, font weight and prompt
// texts are shown plainly; the colour and selection options are kept as set.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroButton : Button
    {
        public MetroButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderColor = Color.Silver;
            BackColor = Color.Gainsboro;
        }

        public bool UseSelectable { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool DisplayFocus { get; set; }
        /// <summary>
        /// Style and Theme are only stored in this stub and change nothing on screen, unlike
        /// MetroFramework, where they choose the colours the control is drawn with.
        /// </summary>
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
    }

    public class MetroLabel : Label
    {
        private MetroLabelWeight fontWeight = MetroLabelWeight.Regular;

        public MetroLabel()
        {
            Font = new Font(FontFamily.GenericSansSerif, 10F, FontStyle.Regular);
        }

        public MetroLabelWeight FontWeight
        {
            get { return fontWeight; }
            set
            {
                fontWeight = value;
                Font = new Font(Font, value == MetroLabelWeight.Bold ? FontStyle.Bold : FontStyle.Regular);
            }
        }

        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
    }

    public class MetroPanel : Panel
    {
        public bool HorizontalScrollbarBarColor { get; set; }
        public bool HorizontalScrollbarHighlightOnWheel { get; set; }
        public int HorizontalScrollbarSize { get; set; }
        public bool VerticalScrollbarBarColor { get; set; }
        public bool VerticalScrollbarHighlightOnWheel { get; set; }
        public int VerticalScrollbarSize { get; set; }
        public bool UseCustomBackColor { get; set; }
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
    }

    public class MetroTextBox : TextBox
    {
        private MetroTextBoxSize fontSize = MetroTextBoxSize.Small;

        public MetroTextBox()
        {
            Font = new Font(FontFamily.GenericSansSerif, 10F);
        }

        /// <summary>
        /// The small button Metro text boxes can show at their right; the forms only hide it.
        /// </summary>
        public MetroButton CustomButton { get; } = new MetroButton();

        public MetroTextBoxSize FontSize
        {
            get { return fontSize; }
            set
            {
                fontSize = value;
                Font = new Font(Font.FontFamily, value == MetroTextBoxSize.Tall ? 14F : 10F);
            }
        }

        public bool UseSelectable { get; set; }
        public bool UseCustomBackColor { get; set; }
        public Color WaterMarkColor { get; set; }
        public Font WaterMarkFont { get; set; }
    }

    public class MetroComboBox : ComboBox
    {
        private string promptText = "";

        public MetroComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 23;
            Font = new Font(FontFamily.GenericSansSerif, 10F);
        }

        /// <summary>
        /// Shown in grey while nothing is selected.
        /// </summary>
        public string PromptText
        {
            get { return promptText; }
            set { promptText = value; Invalidate(); }
        }

        public MetroComboBoxSize FontSize { get; set; }
        public bool UseSelectable { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            bool prompt = e.Index < 0 || e.Index >= Items.Count;
            string text = prompt ? promptText : GetItemText(Items[e.Index]);
            Color color = prompt ? Color.Gray : ((e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : Color.Black);
            TextRenderer.DrawText(e.Graphics, text, Font, e.Bounds, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.DrawFocusRectangle();
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            Invalidate();
        }
    }

    public class MetroCheckBox : CheckBox
    {
        private MetroCheckBoxSize fontSize = MetroCheckBoxSize.Small;

        public MetroCheckBox()
        {
            Font = new Font(FontFamily.GenericSansSerif, 9F);
        }

        public MetroCheckBoxSize FontSize
        {
            get { return fontSize; }
            set
            {
                fontSize = value;
                Font = new Font(Font.FontFamily, value == MetroCheckBoxSize.Medium ? 10F : 9F);
            }
        }

        public bool UseSelectable { get; set; }
        public bool UseCustomBackColor { get; set; }
    }

    /// <summary>
    /// This empty subclass draws as the plain Windows progress bar, unlike MetroFramework, which
    /// paints its own themed bar.
    /// </summary>
    public class MetroProgressBar : ProgressBar
    {
    }

    /// <summary>
    /// This empty subclass keeps the default DataGridView look, unlike MetroFramework, whose grid
    /// applies its theme colours.
    /// </summary>
    public class MetroGrid : DataGridView
    {
    }
}
