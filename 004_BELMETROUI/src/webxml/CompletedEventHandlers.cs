using System.CodeDom.Compiler;

namespace BELMETRO.UI.webxml
{
    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getSupportCityCompletedEventHandler(object sender, getSupportCityCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getSupportDataSetCompletedEventHandler(object sender, getSupportDataSetCompletedEventArgs e);
}
