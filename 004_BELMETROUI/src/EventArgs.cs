using System;
using System.Collections.Generic;
using BELMETRO.Model;

namespace BELMETRO.UI
{
    public class FindResultEvenArgs : EventArgs
    {
        public FindResultEvenArgs(List<TX_FileIndex> projectList, List<TX_FileIndex> templateList)
        {
            ProjectList = projectList;
            TemplateList = templateList;
        }

        public List<TX_FileIndex> ProjectList { get; private set; }

        public List<TX_FileIndex> TemplateList { get; private set; }
    }

    public class RandomCellEventArgs : EventArgs
    {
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
        public RandomCell(string cellId)
        {
            CellId = cellId;
        }

        public string CellId { get; set; }

        public string CellValue { get; set; }

        public string Image { get; set; }

        public bool IsPass { get; set; }

        public override bool Equals(object obj)
        {
            RandomCell other = obj as RandomCell;
            return other != null && other.CellId == CellId;
        }

        public override int GetHashCode()
        {
            return CellId == null ? 0 : CellId.GetHashCode();
        }
    }
}
