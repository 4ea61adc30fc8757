namespace LDProgrammer {
    public partial class frmLifeTimeLite {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.listView1 = new System.Windows.Forms.ListView();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // listView1 (the columns of frmLifeTime)
            // 
            this.listView1.Columns.Add("Status", 100);
            this.listView1.Columns.Add("Node Address", 110);
            this.listView1.Columns.Add("Logic Name", 100);
            this.listView1.Columns.Add("Build Date", 100);
            this.listView1.Columns.Add("Life Time(A)", 95);
            this.listView1.Columns.Add("Life Time(B)", 95);
            this.listView1.Columns.Add("Serial No", 85);
            this.listView1.Columns.Add("Firm Ver(1)", 85);
            this.listView1.Columns.Add("Firm Ver(2)", 85);
            this.listView1.Columns.Add("Firm Ver(3)", 85);
            this.listView1.Columns.Add("MAC", 150);
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1133, 373);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // frmLifeTimeLite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1133, 373);
            this.Controls.Add(this.listView1);
            this.Name = "frmLifeTimeLite";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Information";
            this.Load += new System.EventHandler(this.frmLifeTimeLite_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView listView1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
