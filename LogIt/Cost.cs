/*
 * Edits the cost and cost note of one ctlLogEntry row. The constructor copies the row's values
 * into the two boxes. OK writes them back only when the amount parses as a decimal of 0 or more;
 * otherwise a message shows and the row stays unchanged.
 */
using System;
using System.Windows.Forms;

namespace LogIt
{
    /// <summary>
    /// Sets the cost, and a note on it, that goes with one log entry row.
    /// </summary>
    public class Cost : Form
    {
        private Label lblCost;
        private TextBox txtCost;
        private Label lblCostNotes;
        private TextBox txtCostNotes;
        private Button btnOK;
        private Button btnCancel;
        private ctlLogEntry p_entry;

        public Cost(ctlLogEntry entry)
        {
            InitializeComponent();
            this.p_entry = entry;
            this.txtCost.Text = entry.cost.ToString();
            this.txtCostNotes.Text = entry.cost_notes.Trim();
        }

        private void InitializeComponent()
        {
            this.lblCost = new System.Windows.Forms.Label();
            this.txtCost = new System.Windows.Forms.TextBox();
            this.lblCostNotes = new System.Windows.Forms.Label();
            this.txtCostNotes = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCost
            // 
            this.lblCost.AutoSize = true;
            this.lblCost.Location = new System.Drawing.Point(12, 15);
            this.lblCost.Name = "lblCost";
            this.lblCost.Text = "Amount:";
            // 
            // txtCost
            // 
            this.txtCost.Location = new System.Drawing.Point(90, 12);
            this.txtCost.Name = "txtCost";
            this.txtCost.Size = new System.Drawing.Size(100, 20);
            this.txtCost.TabIndex = 0;
            this.txtCost.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblCostNotes
            // 
            this.lblCostNotes.AutoSize = true;
            this.lblCostNotes.Location = new System.Drawing.Point(12, 41);
            this.lblCostNotes.Name = "lblCostNotes";
            this.lblCostNotes.Text = "Notes:";
            // 
            // txtCostNotes
            // 
            this.txtCostNotes.Location = new System.Drawing.Point(90, 38);
            this.txtCostNotes.Name = "txtCostNotes";
            this.txtCostNotes.Size = new System.Drawing.Size(240, 20);
            this.txtCostNotes.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(174, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(255, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // Cost
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(342, 105);
            this.Controls.Add(this.lblCost);
            this.Controls.Add(this.txtCost);
            this.Controls.Add(this.lblCostNotes);
            this.Controls.Add(this.txtCostNotes);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Cost";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Associated Cost";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The cost is set before its notes, since only the notes setter refreshes the row's
        /// label.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            decimal amount;
            // Both a non-number such as "lots" and a parsed negative such as "-1" end here, while
            // "12.50" passes and is kept as 12.50m.
            if (!decimal.TryParse(this.txtCost.Text.Trim(), out amount) || amount < 0)
            {
                MessageBox.Show("The amount must be a number of 0 or more.", "Associated Cost");
                return;
            }
            p_entry.cost = amount;
            // The note is stored as typed; only the constructor trims it when the dialog is shown
            // again.
            p_entry.cost_notes = this.txtCostNotes.Text;
            this.Close();
        }
    }
}
