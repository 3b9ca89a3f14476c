using System;
using System.Drawing;
using System.Windows.Forms;

namespace GTPacker
{
    /// <summary>
    /// A TextBox that shows a grey hint while it is empty and unfocused. Text reads "" while the
    /// hint is shown, so the hint is never taken as input.
    /// </summary>
    public class TextBoxEx : TextBox
    {
        private string placeholder = "";
        private bool placeholderShown;

        public string Placeholder
        {
            get { return placeholder; }
            set { hidePlaceholder(); placeholder = value; showPlaceholder(); }
        }

        public override string Text
        {
            get { return placeholderShown ? "" : base.Text; }
            set { hidePlaceholder(); base.Text = value; showPlaceholder(); }
        }

        protected override void OnEnter(EventArgs e)
        {
            hidePlaceholder();
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            showPlaceholder();
        }

        private void showPlaceholder()
        {
            if (!placeholderShown && !Focused && base.Text == "" && placeholder != "")
            {
                placeholderShown = true;
                base.Text = placeholder;
                ForeColor = Color.Gray;
            }
        }

        private void hidePlaceholder()
        {
            if (placeholderShown)
            {
                placeholderShown = false;
                base.Text = "";
                ForeColor = SystemColors.WindowText;
            }
        }
    }
}
