namespace SheetSetIndexer
{
    partial class IndexerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAddToSheets = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFirstNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtIndexPropertyName = new System.Windows.Forms.TextBox();
            this.btnAddToSheetSet = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSheetCount = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSheetSetProperty = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAddToSheets
            // 
            this.btnAddToSheets.Location = new System.Drawing.Point(54, 85);
            this.btnAddToSheets.Name = "btnAddToSheets";
            this.btnAddToSheets.Size = new System.Drawing.Size(143, 47);
            this.btnAddToSheets.TabIndex = 0;
            this.btnAddToSheets.Text = "Index sheets";
            this.btnAddToSheets.UseVisualStyleBackColor = true;
            this.btnAddToSheets.Click += new System.EventHandler(this.btnAddToSheets_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "First index/number:";
            // 
            // txtFirstNumber
            // 
            this.txtFirstNumber.Location = new System.Drawing.Point(181, 45);
            this.txtFirstNumber.Name = "txtFirstNumber";
            this.txtFirstNumber.Size = new System.Drawing.Size(74, 20);
            this.txtFirstNumber.TabIndex = 2;
            this.txtFirstNumber.Text = "1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(126, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Index property name:";
            // 
            // txtIndexPropertyName
            // 
            this.txtIndexPropertyName.Location = new System.Drawing.Point(181, 19);
            this.txtIndexPropertyName.Name = "txtIndexPropertyName";
            this.txtIndexPropertyName.Size = new System.Drawing.Size(74, 20);
            this.txtIndexPropertyName.TabIndex = 4;
            this.txtIndexPropertyName.Text = "IndexNo";
            // 
            // btnAddToSheetSet
            // 
            this.btnAddToSheetSet.Enabled = false;
            this.btnAddToSheetSet.Location = new System.Drawing.Point(62, 78);
            this.btnAddToSheetSet.Name = "btnAddToSheetSet";
            this.btnAddToSheetSet.Size = new System.Drawing.Size(143, 47);
            this.btnAddToSheetSet.TabIndex = 5;
            this.btnAddToSheetSet.Text = "Add property to sheet set";
            this.btnAddToSheetSet.UseVisualStyleBackColor = true;
            this.btnAddToSheetSet.Click += new System.EventHandler(this.btnAddToSheetSet_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(172, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Property value (sheet count):";
            // 
            // txtSheetCount
            // 
            this.txtSheetCount.Location = new System.Drawing.Point(179, 38);
            this.txtSheetCount.Name = "txtSheetCount";
            this.txtSheetCount.Size = new System.Drawing.Size(76, 20);
            this.txtSheetCount.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Property name:";
            // 
            // txtSheetSetProperty
            // 
            this.txtSheetSetProperty.Location = new System.Drawing.Point(179, 15);
            this.txtSheetSetProperty.Name = "txtSheetSetProperty";
            this.txtSheetSetProperty.Size = new System.Drawing.Size(76, 20);
            this.txtSheetSetProperty.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAddToSheetSet);
            this.groupBox1.Controls.Add(this.txtSheetSetProperty);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtSheetCount);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(20, 174);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(271, 131);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sheet Set";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.btnAddToSheets);
            this.groupBox2.Controls.Add(this.txtFirstNumber);
            this.groupBox2.Controls.Add(this.txtIndexPropertyName);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(20, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(271, 139);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sheets";
            // 
            // IndexerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(303, 317);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IndexerForm";
            this.Text = "Index Sheets";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnAddToSheets;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFirstNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtIndexPropertyName;
        private System.Windows.Forms.Button btnAddToSheetSet;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSheetCount;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSheetSetProperty;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
