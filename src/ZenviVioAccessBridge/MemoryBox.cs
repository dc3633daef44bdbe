using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace ZenviVioAccessBridge
{
    /// <summary>
    /// MemoryBox class shows a messagebox to user. It displays label text, 
    /// message icon, Preferred Title.
    /// It displays Yes, No, Yes To All, No to All, Cancel buttons to the user.
    /// The return type is of type MemoryBoxResult.
    /// </summary>
    public class MemoryBox : Form
    {
        #region Variables

        //field used to control the MemoryYesToAll/MemoryNoToAll behaviour
        private MemoryBoxResult firstTimeResult = MemoryBoxResult.Cancel;

        private MemoryBoxResult result = MemoryBoxResult.Cancel;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Button btnYesToAll;
        private System.Windows.Forms.Button btnNo;
        private System.Windows.Forms.Button btnNoToAll;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lbl;
        private System.Windows.Forms.FlowLayoutPanel okCancelFlowLayout;
        #endregion Variables

        #region Constructor

        /// <summary>
        /// Constructor. Sets the default values and initializes the component.
        /// </summary>
        public MemoryBox()
        {
            firstTimeResult = MemoryBoxResult.Cancel;
            result = MemoryBoxResult.Cancel;
            components = null;
            InitializeComponent();
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Gets or sets the text to be displayed.
        /// </summary>
        public string LabelText
        {
            get { return lbl.Text; }
            set
            {
                this.lbl.Text = value;
                this.ResizeDialogBasedOnContents();
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        public MemoryBoxResult Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// Gets or sets the msg icon to be shown.
        /// </summary>
        public System.Drawing.Image MsgIcon
        {
            get { return this.picIcon.Image; }
            set
            {
                this.picIcon.Image = value;
                this.picIcon.InitialImage = value;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// This method is called to show the dialog. Gets the MemoryBoxResult instance.
        /// </summary>
        /// <returns>Returns the result</returns>
        public MemoryBoxResult ShowMemoryDialog()
        {
            this.result = MemoryBoxResult.Cancel;

            if (firstTimeResult == MemoryBoxResult.NoToAll)
            {
                result = MemoryBoxResult.No;
            }
            else if (firstTimeResult == MemoryBoxResult.YesToAll)
            {
                result = MemoryBoxResult.Yes;
            }
            else
            {
                ShowDialog();
            }
            return result;
        }

        /// <summary>
        /// This method is called to show the dialog witht he given test label and Title
        /// </summary>
        /// <param name="label">Text to be shown</param>
        /// <param name="title">Title</param>
        /// <returns>Returns the result</returns>
        public MemoryBoxResult ShowMemoryDialog(string label, string title)
        {
            this.Text = title;
            this.LabelText = label;
            return ShowMemoryDialog();
        }

        /// <summary>
        /// Based on the contents the dialog size would be changed.
        /// </summary>
        private void ResizeDialogBasedOnContents()
        {
            int width = this.lbl.Size.Width + 40;
            if (picIcon.Image != null)
            {
                width += this.picIcon.Width + 20;
                this.lbl.Location = new System.Drawing.Point(60, this.lbl.Location.Y);
            }
            else
            {
                this.lbl.Location = new System.Drawing.Point(12, this.lbl.Location.Y);
            }
            if (width >= 440)
                this.Width = width;
            else
                this.Width = 440;
            // The buttons go below the label and the icon, and the dialog holds them with its border.
            int contentsBottom = Math.Max(this.lbl.Bottom, picIcon.Image != null ? this.picIcon.Bottom : 0);
            int height = contentsBottom + 10 + this.okCancelFlowLayout.Size.Height + 10 + (this.Height - this.ClientSize.Height);
            if (height >= 125)
                this.Height = height;
            else
                this.Height = 125;
            this.okCancelFlowLayout.Location = new System.Drawing.Point((this.Width - this.okCancelFlowLayout.Size.Width) / 2, contentsBottom + 10);
        }

        #endregion Methods

        #region EventHandlers

        /// <summary>
        /// Event handler called when Yes is clicked.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnYes_Click(object sender, EventArgs e)
        {
            result = MemoryBoxResult.Yes;
            firstTimeResult = MemoryBoxResult.Yes;
            DialogResult = DialogResult.Yes;
        }

        /// <summary>
        /// Event handler called when YesToAll is clicked.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnYesToAll_Click(object sender, System.EventArgs e)
        {
            result = MemoryBoxResult.YesToAll;
            firstTimeResult = MemoryBoxResult.YesToAll;
            DialogResult = DialogResult.Yes;
        }

        /// <summary>
        /// Event handler called when No is clicked.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnNo_Click(object sender, System.EventArgs e)
        {
            result = MemoryBoxResult.No;
            firstTimeResult = MemoryBoxResult.No;
            DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Event handler called when NoToAll is clicked.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnNoToAll_Click(object sender, System.EventArgs e)
        {
            result = MemoryBoxResult.NoToAll;
            firstTimeResult = MemoryBoxResult.NoToAll;
            DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Event handler called when Cancel is called.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            result = MemoryBoxResult.Cancel;
            firstTimeResult = MemoryBoxResult.Cancel;
            DialogResult = DialogResult.Cancel;
        }

        #endregion EventHandlers

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZenviVioAccessBridge.MemoryBox));
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnYesToAll = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnNoToAll = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbl = new System.Windows.Forms.Label();
            this.okCancelFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.okCancelFlowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // Picicon
            // 
            this.picIcon.Location = new System.Drawing.Point(12, 12);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(100, 100);
            this.picIcon.TabIndex = 0;
            this.picIcon.TabStop = false;
            // 
            // BtnYes
            // 
            this.btnYes.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnYes.Location = new System.Drawing.Point(3, 3);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 23);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "&Yes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // BtnYesToAll
            // 
            this.btnYesToAll.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnYesToAll.Location = new System.Drawing.Point(84, 3);
            this.btnYesToAll.Name = "btnYesToAll";
            this.btnYesToAll.Size = new System.Drawing.Size(75, 23);
            this.btnYesToAll.TabIndex = 2;
            this.btnYesToAll.Text = "Yes to &All";
            this.btnYesToAll.UseVisualStyleBackColor = true;
            this.btnYesToAll.Click += new System.EventHandler(this.btnYesToAll_Click);
            // 
            // BtnNo
            // 
            this.btnNo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnNo.Location = new System.Drawing.Point(165, 3);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(75, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "&No";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // BtnNoToAll
            // 
            this.btnNoToAll.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnNoToAll.Location = new System.Drawing.Point(246, 3);
            this.btnNoToAll.Name = "btnNoToAll";
            this.btnNoToAll.Size = new System.Drawing.Size(75, 23);
            this.btnNoToAll.TabIndex = 4;
            this.btnNoToAll.Text = "No to Al&l";
            this.btnNoToAll.UseVisualStyleBackColor = true;
            this.btnNoToAll.Click += new System.EventHandler(this.btnNoToAll_Click);
            // 
            // BtnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(327, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Location = new System.Drawing.Point(118, 12);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(272, 169);
            this.lbl.TabIndex = 6;
            this.lbl.Text = resources.GetString("lbl.Text");
            // 
            // OkCancelFlowLayout
            // 
            this.okCancelFlowLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.okCancelFlowLayout.Controls.Add(this.btnYes);
            this.okCancelFlowLayout.Controls.Add(this.btnYesToAll);
            this.okCancelFlowLayout.Controls.Add(this.btnNo);
            this.okCancelFlowLayout.Controls.Add(this.btnNoToAll);
            this.okCancelFlowLayout.Controls.Add(this.btnCancel);
            this.okCancelFlowLayout.Location = new System.Drawing.Point(12, 183);
            this.okCancelFlowLayout.Name = "okCancelFlowLayout";
            this.okCancelFlowLayout.Size = new System.Drawing.Size(405, 30);
            this.okCancelFlowLayout.TabIndex = 7;
            // 
            // MemoryBox
            // 
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(434, 229);
            this.Controls.Add(this.okCancelFlowLayout);
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.picIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MemoryBox";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Message";
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.okCancelFlowLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code
    }
}
