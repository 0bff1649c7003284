using System.CodeDom.Compiler;

namespace BELMETRO.UI.IPCity
{
    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getCountryCityByIpCompletedEventHandler(object sender, getCountryCityByIpCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getGeoIPContextCompletedEventHandler(object sender, getGeoIPContextCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getVersionTimeCompletedEventHandler(object sender, getVersionTimeCompletedEventArgs e);
}
