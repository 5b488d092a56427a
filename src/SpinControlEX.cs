using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Photo_Play
{
    public class SpinControlEX : NumericUpDown
    {
        private System.ComponentModel.IContainer components;
        private NumericUpDown numericUpDownEX;

        protected string symbol = "";

        public SpinControlEX()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
        }
        /// <summary>
        /// Gets or sets the custom symbol that displays next to the value.
        /// </summary>
        /// <value>Default is an empty string.</value>
        public string Symbol
        {
            get
            {
                return symbol;
            }
            set
            {
                symbol = value;
                // Changing Symbol alone leaves Value unchanged, so the text is rebuilt here to
                // show the new symbol.
                this.Text = string.Format("{0} {1}", Value.ToString(), value);
                this.Invalidate();
            }
        }
        /// <summary>
        /// Updates the string of the text to include the symbol.
        /// </summary>
        protected override void UpdateEditText()
        {
            // For Value 50 and Symbol "%" this shows "50 %"; an empty symbol still leaves a
            // trailing space.
            this.Text = string.Format("{0} {1}", Value.ToString(), symbol);
        }
        /// <summary>
        /// The base control parses the whole text, and the number with the symbol after it is no
        /// number to it, so the number before the symbol is taken first, within Minimum and
        /// Maximum as the base control keeps it.
        /// </summary>
        protected override void ValidateEditText()
        {
            decimal number;
            if (decimal.TryParse(this.Text.TrimEnd(symbol.ToCharArray()), out number))
            {
                Value = System.Math.Max(Minimum, System.Math.Min(Maximum, number));
            }
            base.ValidateEditText();
        }
        /// <summary>
        /// The arrows step from the number typed in, so it is taken first as above.
        /// </summary>
        public override void UpButton()
        {
            if (UserEdit)
            {
                ValidateEditText();
            }
            base.UpButton();
        }
        public override void DownButton()
        {
            if (UserEdit)
            {
                ValidateEditText();
            }
            base.DownButton();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Nothing in this class assigns components, so it stays null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.numericUpDownEX = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDownEX
            // 
            this.numericUpDownEX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericUpDownEX.Location = new System.Drawing.Point(0, 0);
            this.numericUpDownEX.Name = "numericUpDownEX";
            this.numericUpDownEX.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownEX.TabIndex = 0;
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
