using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NFmobile
{
    partial class AppList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppList));
            this.apps = new System.Windows.Forms.DataGridView();
            this.appImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.appName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appRatings = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.loadImages = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.apps)).BeginInit();
            this.SuspendLayout();
            // 
            // apps
            // 
            this.apps.AllowUserToAddRows = false;
            this.apps.AllowUserToDeleteRows = false;
            this.apps.AllowUserToResizeRows = false;
            this.apps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apps.BackgroundColor = System.Drawing.Color.White;
            this.apps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.apps.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.apps.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(5);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.apps.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.apps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.apps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.appImage,
            this.appName,
            this.appRatings,
            this.Rating});
            this.apps.GridColor = System.Drawing.Color.White;
            this.apps.Location = new System.Drawing.Point(12, 12);
            this.apps.Name = "apps";
            this.apps.ReadOnly = true;
            this.apps.RowHeadersVisible = false;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(5);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.apps.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.apps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.apps.ShowEditingIcon = false;
            this.apps.Size = new System.Drawing.Size(460, 538);
            this.apps.TabIndex = 0;
            this.apps.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.apps_CellPainting);
            this.apps.Paint += new System.Windows.Forms.PaintEventHandler(this.apps_Paint);
            // 
            // appImage
            // 
            this.appImage.HeaderText = "Logo";
            this.appImage.Name = "appImage";
            this.appImage.ReadOnly = true;
            this.appImage.Width = 70;
            // 
            // appName
            // 
            this.appName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.appName.HeaderText = "Name";
            this.appName.Name = "appName";
            this.appName.ReadOnly = true;
            // 
            // appRatings
            // 
            this.appRatings.HeaderText = "Ratings";
            this.appRatings.Name = "appRatings";
            this.appRatings.ReadOnly = true;
            this.appRatings.Width = 80;
            // 
            // Rating
            // 
            this.Rating.HeaderText = "Rating";
            this.Rating.Name = "Rating";
            this.Rating.ReadOnly = true;
            this.Rating.Width = 80;
            // 
            // loadImages
            // 
            this.loadImages.Interval = 50;
            this.loadImages.Tick += new System.EventHandler(this.loadImages_Tick);
            // 
            // AppList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 562);
            this.Controls.Add(this.apps);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AppList";
            ((System.ComponentModel.ISupportInitialize)(this.apps)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView apps;
        private System.Windows.Forms.Timer loadImages;
        private System.Windows.Forms.DataGridViewImageColumn appImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn appName;
        private System.Windows.Forms.DataGridViewTextBoxColumn appRatings;
        private System.Windows.Forms.DataGridViewTextBoxColumn Rating;
    }
}
