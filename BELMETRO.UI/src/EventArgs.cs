/*
 * Event argument types that carry data between forms: search results, cells to fill, image-insert
 * settings, template files, replace requests and auto-fill parameters. Each type keeps what its
 * constructor receives in properties with private setters, so handlers can read them but not
 * reassign them. The lists are the caller's own objects, not copies, so changes to their contents
 * are visible on both sides. RandomCell, the item type of RandomCellEventArgs, compares equal by
 * CellId alone. NewItemEventArgs and UserEvenArgs carry no data.
 */
using System;
using System.Collections.Generic;
using BELMETRO.Model;

namespace BELMETRO.UI
{
    public class FindResultEvenArgs : EventArgs
    {
        /// <summary>
        /// FindForm passes an empty list for a kind that was not ticked, so from that form neither
        /// list is null.
        /// </summary>
        public FindResultEvenArgs(List<TX_FileIndex> projectList, List<TX_FileIndex> templateList)
        {
            ProjectList = projectList;
            TemplateList = templateList;
        }

        /// <summary>
        /// Matches from the project files of the index (IsTemplate=0).
        /// </summary>
        public List<TX_FileIndex> ProjectList { get; private set; }

        /// <summary>
        /// Matches from the template files of the index (IsTemplate=1).
        /// </summary>
        public List<TX_FileIndex> TemplateList { get; private set; }
    }

    public class RandomCellEventArgs : EventArgs
    {
        /// <summary>
        /// The list is stored as given; RandomCell equality by CellId decides what Contains or
        /// Remove finds in it.
        /// </summary>
        public RandomCellEventArgs(List<global::AutoFillForm.RandomCell> randomCells)
        {
            RandomCells = randomCells;
        }

        public List<global::AutoFillForm.RandomCell> RandomCells { get; private set; }
    }

    public class InsertImageEventArgs : EventArgs
    {
        public InsertImageEventArgs(int style, int halign, int valign, string image)
        {
            Style = style;
            Halign = halign;
            Valign = valign;
            Image = image;
        }

        public int Style { get; private set; }

        public int Halign { get; private set; }

        public int Valign { get; private set; }

        public string Image { get; private set; }
    }

    public class ReportFileEvenArgs : EventArgs
    {
        public ReportFileEvenArgs(List<TX_TemplateFile> files)
        {
            TFS = files;
        }

        public List<TX_TemplateFile> TFS { get; private set; }
    }

    /// <summary>A replace request of ReplaceFrm: the mode, what to find and put, the match options and the files.</summary>
    public class ReplaceEventArgs : EventArgs
    {
        /// <summary>
        /// Only the listed properties are stored; every value is fixed once the object is built.
        /// </summary>
        public ReplaceEventArgs(ReplaceType replaceType, int findType, string tableKey, string projectKey, bool isMatch, bool isCellMatch,
            bool isReadonlyMatch, string findContent, string replaceContent, int orderIndex, List<TX_ProjectFile> searchFiles)
        {
            ReplaceType = replaceType;
            FindType = findType;
            IsMatch = isMatch;
            IsCellMatch = isCellMatch;
            IsReadonlyMatch = isReadonlyMatch;
            FindContent = findContent;
            ReplaceContent = replaceContent;
            OrderIndex = orderIndex;
            SearchFiles = searchFiles;
        }

        public ReplaceType ReplaceType { get; private set; }

        /// <summary>0: the cells' text; otherwise the files' names.</summary>
        public int FindType { get; private set; }

        public bool IsMatch { get; private set; }

        /// <summary>The whole cell (or name) must equal FindContent.</summary>
        public bool IsCellMatch { get; private set; }

        /// <summary>Only input cells are changed.</summary>
        public bool IsReadonlyMatch { get; private set; }

        public string FindContent { get; private set; }

        public string ReplaceContent { get; private set; }

        public int OrderIndex { get; private set; }

        public List<TX_ProjectFile> SearchFiles { get; private set; }
    }

    public class UserEvenArgs : EventArgs
    {
    }
}

namespace BELMETRO.UI.Event
{
    public class NewItemEventArgs : EventArgs
    {
    }

    public class UpdateAutoParams : EventArgs
    {
        /// <summary>
        /// Holds the caller's list of auto-fill parameters unchanged.
        /// </summary>
        public UpdateAutoParams(List<BELMETRO.UI.Project.InputAutoFillParam.AutoFillParams> afps)
        {
            AFPS = afps;
        }

        public List<BELMETRO.UI.Project.InputAutoFillParam.AutoFillParams> AFPS { get; private set; }
    }
}

namespace AutoFillForm
{
    /// <summary>
    /// A cell (or merged area) label to fill, with the value, image and pass flag chosen for it.
    /// </summary>
    public class RandomCell
    {
        /// <summary>
        /// Only the label is set here; CellValue and Image stay null and IsPass stays false until
        /// assigned.
        /// </summary>
        public RandomCell(string cellId)
        {
            CellId = cellId;
        }

        public string CellId { get; set; }

        public string CellValue { get; set; }

        public string Image { get; set; }

        public bool IsPass { get; set; }

        /// <summary>
        /// Two cells with the same CellId are equal whatever their value, image or pass flag, and a
        /// null CellId equals another null CellId. Comparison uses string ==, so it is ordinal and
        /// case-sensitive.
        /// </summary>
        public override bool Equals(object obj)
        {
            RandomCell other = obj as RandomCell;
            return other != null && other.CellId == CellId;
        }

        /// <summary>
        /// Kept consistent with Equals, so hashed collections treat cells with the same CellId as
        /// one entry; a null CellId hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return CellId == null ? 0 : CellId.GetHashCode();
        }
    }
}
