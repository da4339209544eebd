namespace CCWin.SkinControl {
    public partial class SkinDateTimePicker {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null)
                    components.Dispose();
                ArrowBitmap.Dispose();
                if (dropDown != null)
                    dropDown.Dispose();
                if (calendar != null)
                    calendar.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.UserCalendarText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // UserCalendarText
            // 
            this.UserCalendarText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.UserCalendarText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.UserCalendarText.Font = new System.Drawing.Font(Properties.Resources.DefaultFont, 9F);
            this.UserCalendarText.Location = new System.Drawing.Point(3, 3);
            this.UserCalendarText.Name = Properties.Resources.UserText;
            this.UserCalendarText.Size = new System.Drawing.Size(88, 16);
            this.UserCalendarText.TabIndex = 2;
            // 
            // SkinDateTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UserCalendarText);
            this.Name = Properties.Resources.SkinDateTimePickerName;
            this.Size = new System.Drawing.Size(114, 22);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
