/*
 * Event data for creating sheets. The constructor fixes the sheet names, the project file and two
 * flags. Four settable properties, treenode, PerpareFile, SheetIndex and FileName, stay null or 0
 * until the code raising the event assigns them.
 */
using BELMETRO.Model;
using System;

namespace BELMETRO.UI
{
    public class NewSheetEvenArgs : EventArgs
    {
        private readonly bool isModify;

        private readonly TX_ProjectFile projectFile;

        private readonly string[] sheetsName;

        private readonly bool isAutoFill;

        /// <summary>
        /// Returns the same array passed to the constructor, so a handler that changes its elements
        /// changes the caller's array.
        /// </summary>
        public string[] SheetsName
        {
            get
            {
                return this.sheetsName;
            }
        }

        public TX_ProjectFile ProjectFile
        {
            get
            {
                return this.projectFile;
            }
        }

        public bool IsModify
        {
            get
            {
                return this.isModify;
            }
        }

        public bool IsAutoFill
        {
            get
            {
                return this.isAutoFill;
            }
        }

        /// <summary>The tree node the new sheets go under (set by the quick-add dialog).</summary>
        public System.Windows.Forms.TreeNode treenode { get; set; }

        public NewSheetEvenArgs(string[] sheetsName, TX_ProjectFile projectFile, bool isModify, bool isAutoFill)
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            this.sheetsName = sheetsName;
            this.projectFile = projectFile;
            this.isModify = isModify;
            this.isAutoFill = isAutoFill;
        }

        /// <summary>The template the new file is made from.</summary>
        public TX_TemplateFile PerpareFile { get; set; }

        /// <summary>The template sheet chosen for the new file.</summary>
        public int SheetIndex { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null unless it is assigned.
        /// </summary>
        public string FileName { get; set; }
    }

}
