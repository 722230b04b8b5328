using System;
using System.Drawing;
using System.Windows.Forms;
using CustomCalendarControls;

namespace CustomCalendarControls
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    partial class DateLeap : Form
    {

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        private Button _ButtonClose;
        private Button _ButtonToday;
        private ComboBox _cbYomTovList;
        private ComboBox _cbParshaList;
        private ComboBox _cbUSHolidays;
        private Timer _Timer_MouseLeave;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.ButtonToday = new System.Windows.Forms.Button();
            this.cbYomTovList = new System.Windows.Forms.ComboBox();
            this.cbParshaList = new System.Windows.Forms.ComboBox();
            this.cbUSHolidays = new System.Windows.Forms.ComboBox();
            this.Timer_MouseLeave = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // ButtonClose
            // 
            this.ButtonClose.BackColor = System.Drawing.Color.Green;
            this.ButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonClose.FlatAppearance.BorderSize = 0;
            this.ButtonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonClose.Image = My.Resources.Resources.Close_WhiteNoHalo_16x;
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.TabIndex = 0;
            this.ButtonClose.Size = new Size(29, 25);
            this.ButtonClose.UseVisualStyleBackColor = false;
            // 
            // ButtonToday
            // 
            this.ButtonToday.BackColor = System.Drawing.Color.Green;
            this.ButtonToday.FlatAppearance.BorderSize = 0;
            this.ButtonToday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonToday.Name = "ButtonToday";
            this.ButtonToday.Text = "Today - היום";
            this.ButtonToday.Size = new Size(50, 30);
            this.ButtonToday.UseVisualStyleBackColor = false;
            // 
            // cbYomTovList
            // 
            this.cbYomTovList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbYomTovList.AutoCompleteCustomSource.AddRange(new string[] { "Squre", "york" });
            this.cbYomTovList.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.cbYomTovList.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cbYomTovList.DropDownWidth = 163;
            this.cbYomTovList.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(177)));
            this.cbYomTovList.FormattingEnabled = true;
            this.cbYomTovList.Location = new System.Drawing.Point(12, 50);
            this.cbYomTovList.Name = "cbYomTovList";
            this.cbYomTovList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbYomTovList.Size = new System.Drawing.Size(163, 24);
            this.cbYomTovList.TabIndex = 2;
            // 
            // cbParshaList
            // 
            this.cbParshaList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbParshaList.AutoCompleteCustomSource.AddRange(new string[] { "Squre", "york" });
            this.cbParshaList.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.cbParshaList.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cbParshaList.DropDownWidth = 231;
            this.cbParshaList.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(177)));
            this.cbParshaList.FormattingEnabled = true;
            this.cbParshaList.Location = new System.Drawing.Point(12, 80);
            this.cbParshaList.Name = "cbParshaList";
            this.cbParshaList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbParshaList.Size = new System.Drawing.Size(163, 24);
            this.cbParshaList.TabIndex = 3;
            // 
            // cbUSHolidays
            // 
            this.cbUSHolidays.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbUSHolidays.AutoCompleteCustomSource.AddRange(new string[] { "Squre", "york" });
            this.cbUSHolidays.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.cbUSHolidays.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cbUSHolidays.DropDownWidth = 231;
            this.cbUSHolidays.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(177)));
            this.cbUSHolidays.FormattingEnabled = true;
            this.cbUSHolidays.Location = new System.Drawing.Point(12, 110);
            this.cbUSHolidays.Name = "cbUSHolidays";
            this.cbUSHolidays.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbUSHolidays.Size = new System.Drawing.Size(163, 24);
            this.cbUSHolidays.TabIndex = 4;
            // 
            // Timer_MouseLeave
            // 
            this.Timer_MouseLeave.Enabled = true;
            this.Timer_MouseLeave.Interval = 10;
            // 
            // DateLeap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.ButtonClose;
            this.ClientSize = new Size(187, 450);
            this.ControlBox = false;
            this.Controls.Add(this.cbUSHolidays);
            this.Controls.Add(this.cbParshaList);
            this.Controls.Add(this.cbYomTovList);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.ButtonToday);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(187, 450);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(187, 450);
            this.ButtonClose.Location = new Point(this.Width - (this.ButtonClose.Width + 12), 1);
            this.ButtonToday.Location = new Point(Convert.ToInt32(Math.Round((this.Width - this.ButtonToday.Width - 0) / 2.0)), this.Height - 30);
            this.Name = "DateLeap";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
        }

        internal virtual Button ButtonClose
        {
            get
            {
                return _ButtonClose;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler0 = new EventHandler(ButtonClose_Click);
                var handler1 = new EventHandler(ButtonClose_MouseEnter);
                var handler2 = new EventHandler(ButtonClose_MouseLeave);
                if (_ButtonClose != null)
                {
                    _ButtonClose.Click -= handler0;
                    _ButtonClose.MouseEnter -= handler1;
                    _ButtonClose.MouseLeave -= handler2;
                }
                _ButtonClose = value;
                if (_ButtonClose != null)
                {
                    _ButtonClose.Click += handler0;
                    _ButtonClose.MouseEnter += handler1;
                    _ButtonClose.MouseLeave += handler2;
                }
            }
        }

        internal virtual Button ButtonToday
        {
            get
            {
                return _ButtonToday;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler0 = new EventHandler(ButtonToday_Click);
                if (_ButtonToday != null)
                {
                    _ButtonToday.Click -= handler0;
                }
                _ButtonToday = value;
                if (_ButtonToday != null)
                {
                    _ButtonToday.Click += handler0;
                }
            }
        }

        internal virtual ComboBox cbYomTovList
        {
            get
            {
                return _cbYomTovList;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler0 = new EventHandler(cbYomTovList_SelectedIndexChanged);
                if (_cbYomTovList != null)
                {
                    _cbYomTovList.SelectedIndexChanged -= handler0;
                }
                _cbYomTovList = value;
                if (_cbYomTovList != null)
                {
                    _cbYomTovList.SelectedIndexChanged += handler0;
                }
            }
        }

        internal virtual ComboBox cbParshaList
        {
            get
            {
                return _cbParshaList;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler0 = new EventHandler(cbParshaList_SelectedIndexChanged);
                if (_cbParshaList != null)
                {
                    _cbParshaList.SelectedIndexChanged -= handler0;
                }
                _cbParshaList = value;
                if (_cbParshaList != null)
                {
                    _cbParshaList.SelectedIndexChanged += handler0;
                }
            }
        }

        internal virtual ComboBox cbUSHolidays
        {
            get
            {
                return _cbUSHolidays;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler0 = new EventHandler(cbUSHolidays_SelectedIndexChanged);
                if (_cbUSHolidays != null)
                {
                    _cbUSHolidays.SelectedIndexChanged -= handler0;
                }
                _cbUSHolidays = value;
                if (_cbUSHolidays != null)
                {
                    _cbUSHolidays.SelectedIndexChanged += handler0;
                }
            }
        }

        internal virtual Timer Timer_MouseLeave
        {
            get
            {
                return _Timer_MouseLeave;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler0 = new EventHandler(Timer_MouseLeave_Tick);
                if (_Timer_MouseLeave != null)
                {
                    _Timer_MouseLeave.Tick -= handler0;
                }
                _Timer_MouseLeave = value;
                if (_Timer_MouseLeave != null)
                {
                    _Timer_MouseLeave.Tick += handler0;
                }
            }
        }
    }
}
