using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;

namespace BELMETRO.UI.webxml
{
    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getSupportCityCompletedEventHandler(object sender, getSupportCityCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getSupportDataSetCompletedEventHandler(object sender, getSupportDataSetCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getSupportProvinceCompletedEventHandler(object sender, getSupportProvinceCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getWeatherbyCityNameCompletedEventHandler(object sender, getWeatherbyCityNameCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getWeatherbyCityNameProCompletedEventHandler(object sender, getWeatherbyCityNameProCompletedEventArgs e);

    public class getSupportCityCompletedEventArgs : AsyncCompletedEventArgs
    {
        readonly object[] results;

        internal getSupportCityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result { get { RaiseExceptionIfNecessary(); return (string[])results[0]; } }
    }

    public class getSupportProvinceCompletedEventArgs : AsyncCompletedEventArgs
    {
        readonly object[] results;

        internal getSupportProvinceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result { get { RaiseExceptionIfNecessary(); return (string[])results[0]; } }
    }

    public class getSupportDataSetCompletedEventArgs : AsyncCompletedEventArgs
    {
        readonly object[] results;

        internal getSupportDataSetCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public DataSet Result { get { RaiseExceptionIfNecessary(); return (DataSet)results[0]; } }
    }

    public class getWeatherbyCityNameCompletedEventArgs : AsyncCompletedEventArgs
    {
        readonly object[] results;

        internal getWeatherbyCityNameCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result { get { RaiseExceptionIfNecessary(); return (string[])results[0]; } }
    }

    public class getWeatherbyCityNameProCompletedEventArgs : AsyncCompletedEventArgs
    {
        readonly object[] results;

        internal getWeatherbyCityNameProCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result { get { RaiseExceptionIfNecessary(); return (string[])results[0]; } }
    }
}
