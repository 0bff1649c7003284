// The work area calls one add-a-file callback under two names; both name this delegate.
global using CallBackForm = BELMETRO.UI.dAssessmentAddSheet;

namespace BELMETRO.UI
{
    /// <summary>
    /// Adds one file from a template: the format version, a parameter, the template (TX_TemplateFile
    /// or TX_ProjectFile) and the new file's name.
    /// </summary>
    public delegate void dAssessmentAddSheet(string ver, object param, object template, string name);
}
