/*
 * Shows the template files as a checked list with every entry ticked on load, and lets the user
 * untick the ones they don't want. On confirm it gathers the ticked TX_TemplateFile items in list
 * order. If none are ticked it warns and stays open; otherwise it raises ReportFileSelect and
 * returns DialogResult.OK. The items are added in the Load handler, so tfs must be set before the
 * form is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevComponents.DotNetBar;
using BELMETRO.Common;
using System.Windows.Forms;
using BELMETRO.Model;
using BELMETRO.BLL;
using TX_TemplateFile = BELMETRO.Model.TX_TemplateFile;

namespace BELMETRO.UI
{
    public class ReportFileSetFrm : StandardForm
    {
        private IContainer components = null;
        private CheckedListBox cbx;
        private Button btnSave;

        /// <summary>
        /// Report file select event
        /// </summary>
        public event ReportFileHandler ReportFileSelect;

        /// <summary>
        /// Template files
        /// </summary>
        public List<TX_TemplateFile> tfs;
        /// <summary>
        /// Construtor
        /// </summary>
        public ReportFileSetFrm()
        {
            tfs = new List<TX_TemplateFile>();
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tfs"></param>
        public ReportFileSetFrm(List<TX_TemplateFile> tfs)
        {
            this.tfs = new List<TX_TemplateFile>();
            InitializeComponent();

            // The caller's list reference replaces the empty one. A null list would make the
            // foreach in ReportFileSetFrm_Load throw.
            this.tfs = tfs;
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportFileSetFrm_Load(object sender, EventArgs e)
        {
            // Add appends, so i is the index of the item just added; for three files, indexes 0, 1
            // and 2 are checked.
            int i = 0;
            foreach (var tf in tfs)
            {
                this.cbx.Items.Add(tf);
                this.cbx.SetItemChecked(i, true);
                i++;
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            List<TX_TemplateFile> files = new List<TX_TemplateFile>();
            if (cbx.CheckedItems.Count > 0)
            {
                // Walking every index in display order keeps the files in the same order as tfs.
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    if (this.cbx.GetItemChecked(i))
                    {
                        var t = cbx.Items[i] as TX_TemplateFile;
                        files.Add(t);
                    }
                }
            }

            // The warning and return leave DialogResult unset, so the dialog stays open for the
            // user to tick a file.
            if (files.Count == 0)
            {
                TBMessage.Waring("没有需要输出的文件！");
                return;
            }

            // With no subscriber the dialog still returns OK, but the selected files are not
            // passed on.
            if (files.Count != 0 && ReportFileSelect != null)
            {
                var args = new ReportFileEvenArgs(files);
                ReportFileSelect(this, args);
            }
            this.DialogResult = DialogResult.OK;
        }

        private void cbx_ItemCheck(object sender, ItemCheckEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportFileSetFrm));
            this.cbx = new CheckedListBox();
            this.btnSave = new Button();
            this.SuspendLayout();
            // 
            // cbx
            // 
            this.cbx.FormattingEnabled = true;
            this.cbx.Location = new Point(10, 19);
            this.cbx.Name = "cbx";
            this.cbx.Size = new Size(366, 112);
            this.cbx.TabIndex = 0;
            this.cbx.ItemCheck += new ItemCheckEventHandler(this.cbx_ItemCheck);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(153, 137);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "确定";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // ReportFileSetFrm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(390, 170);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cbx);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportFileSetFrm";
            this.ShowIcon = true;
            this.Text = "选择输出文件";
            this.Load += new EventHandler(this.ReportFileSetFrm_Load);
            this.ResumeLayout(false);
        }
    }
}
