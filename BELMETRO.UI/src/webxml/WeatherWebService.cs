using System;

namespace BELMETRO.UI.webxml
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code"), WebServiceBinding(Name="WeatherWebServiceSoap", Namespace="http://WebXml.com.cn/")]
    public class WeatherWebService : SoapHttpClientProtocol
    {
        private SendOrPostCallback getSupportCityOperationCompleted;
        private SendOrPostCallback getSupportProvinceOperationCompleted;
        private SendOrPostCallback getSupportDataSetOperationCompleted;
        private SendOrPostCallback getWeatherbyCityNameOperationCompleted;
        private SendOrPostCallback getWeatherbyCityNameProOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;
        public WeatherWebService()
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            this.Url = BELMETRO.UI.Settings.Default.GALSATRO_webxml_WeatherWebService;
            if (this.IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if ((this.IsLocalFileSystemWebService(base.Url) && !this.useDefaultCredentialsSetExplicitly) && !this.IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event getSupportCityCompletedEventHandler getSupportCityCompleted;

        public event getSupportProvinceCompletedEventHandler getSupportProvinceCompleted;

        public event getSupportDataSetCompletedEventHandler getSupportDataSetCompleted;

        public event getWeatherbyCityNameCompletedEventHandler getWeatherbyCityNameCompleted;

        public event getWeatherbyCityNameProCompletedEventHandler getWeatherbyCityNameProCompleted;

        [SoapDocumentMethod("http://WebXml.com.cn/getSupportCity", RequestNamespace="http://WebXml.com.cn/", ResponseNamespace="http://WebXml.com.cn/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] getSupportCity(string byProvinceName)
        {
            return (string[]) this.Invoke(k.dl.esp(26744), new object[] { byProvinceName })[0];
        }

        public void getSupportCityAsync(string byProvinceName)
        {
            this.getSupportCityAsync(byProvinceName, null);
        }

        public void getSupportCityAsync(string byProvinceName, object userState)
        {
            if (this.getSupportCityOperationCompleted == null)
            {
                this.getSupportCityOperationCompleted = new SendOrPostCallback(this.OngetSupportCityOperationCompleted);
            }
            this.InvokeAsync(k.dl.esp(26748), new object[] { byProvinceName }, this.getSupportCityOperationCompleted, userState);
        }

        private void OngetSupportCityOperationCompleted(object arg)
        {
            if (this.getSupportCityCompleted != null)
            {
                InvokeCompletedEventArgs eventArgs = (InvokeCompletedEventArgs) arg;
                this.getSupportCityCompleted(this, new getSupportCityCompletedEventArgs(eventArgs.Results, eventArgs.Error, eventArgs.Cancelled, eventArgs.UserState));
            }
        }

        [SoapDocumentMethod("http://WebXml.com.cn/getSupportProvince", RequestNamespace="http://WebXml.com.cn/", ResponseNamespace="http://WebXml.com.cn/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] getSupportProvince()
        {
            return (string[]) this.Invoke(k.dl.esp(26752), new object[0])[0];
        }

        public void getSupportProvinceAsync()
        {
            this.getSupportProvinceAsync(null);
        }

        public void getSupportProvinceAsync(object userState)
        {
            if (this.getSupportProvinceOperationCompleted == null)
            {
                this.getSupportProvinceOperationCompleted = new SendOrPostCallback(this.OngetSupportProvinceOperationCompleted);
            }
            this.InvokeAsync(k.dl.esp(26756), new object[0], this.getSupportProvinceOperationCompleted, userState);
        }

        private void OngetSupportProvinceOperationCompleted(object arg)
        {
            if (this.getSupportProvinceCompleted != null)
            {
                InvokeCompletedEventArgs eventArgs = (InvokeCompletedEventArgs) arg;
                this.getSupportProvinceCompleted(this, new getSupportProvinceCompletedEventArgs(eventArgs.Results, eventArgs.Error, eventArgs.Cancelled, eventArgs.UserState));
            }
        }

        [SoapDocumentMethod("http://WebXml.com.cn/getSupportDataSet", RequestNamespace="http://WebXml.com.cn/", ResponseNamespace="http://WebXml.com.cn/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public DataSet getSupportDataSet()
        {
            return (DataSet) this.Invoke(k.dl.esp(26760), new object[0])[0];
        }

        public void getSupportDataSetAsync()
        {
            this.getSupportDataSetAsync(null);
        }

        public void getSupportDataSetAsync(object userState)
        {
            if (this.getSupportDataSetOperationCompleted == null)
            {
                this.getSupportDataSetOperationCompleted = new SendOrPostCallback(this.OngetSupportDataSetOperationCompleted);
            }
            this.InvokeAsync(k.dl.esp(26764), new object[0], this.getSupportDataSetOperationCompleted, userState);
        }

        private void OngetSupportDataSetOperationCompleted(object arg)
        {
            if (this.getSupportDataSetCompleted != null)
            {
                InvokeCompletedEventArgs eventArgs = (InvokeCompletedEventArgs) arg;
                this.getSupportDataSetCompleted(this, new getSupportDataSetCompletedEventArgs(eventArgs.Results, eventArgs.Error, eventArgs.Cancelled, eventArgs.UserState));
            }
        }

        [SoapDocumentMethod("http://WebXml.com.cn/getWeatherbyCityName", RequestNamespace="http://WebXml.com.cn/", ResponseNamespace="http://WebXml.com.cn/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] getWeatherbyCityName(string theCityName)
        {
            return (string[]) this.Invoke(k.dl.esp(26768), new object[] { theCityName })[0];
        }

        public void getWeatherbyCityNameAsync(string theCityName)
        {
            this.getWeatherbyCityNameAsync(theCityName, null);
        }

        public void getWeatherbyCityNameAsync(string theCityName, object userState)
        {
            if (this.getWeatherbyCityNameOperationCompleted == null)
            {
                this.getWeatherbyCityNameOperationCompleted = new SendOrPostCallback(this.OngetWeatherbyCityNameOperationCompleted);
            }
            this.InvokeAsync(k.dl.esp(26772), new object[] { theCityName }, this.getWeatherbyCityNameOperationCompleted, userState);
        }

        private void OngetWeatherbyCityNameOperationCompleted(object arg)
        {
            if (this.getWeatherbyCityNameCompleted != null)
            {
                InvokeCompletedEventArgs eventArgs = (InvokeCompletedEventArgs) arg;
                this.getWeatherbyCityNameCompleted(this, new getWeatherbyCityNameCompletedEventArgs(eventArgs.Results, eventArgs.Error, eventArgs.Cancelled, eventArgs.UserState));
            }
        }

        [SoapDocumentMethod("http://WebXml.com.cn/getWeatherbyCityNamePro", RequestNamespace="http://WebXml.com.cn/", ResponseNamespace="http://WebXml.com.cn/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] getWeatherbyCityNamePro(string theCityName, string theUserID)
        {
            return (string[]) this.Invoke(k.dl.esp(26776), new object[] { theCityName, theUserID })[0];
        }

        public void getWeatherbyCityNameProAsync(string theCityName, string theUserID)
        {
            this.getWeatherbyCityNameProAsync(theCityName, theUserID, null);
        }

        public void getWeatherbyCityNameProAsync(string theCityName, string theUserID, object userState)
        {
            if (this.getWeatherbyCityNameProOperationCompleted == null)
            {
                this.getWeatherbyCityNameProOperationCompleted = new SendOrPostCallback(this.OngetWeatherbyCityNameProOperationCompleted);
            }
            this.InvokeAsync(k.dl.esp(26780), new object[] { theCityName, theUserID }, this.getWeatherbyCityNameProOperationCompleted, userState);
        }

        private void OngetWeatherbyCityNameProOperationCompleted(object arg)
        {
            if (this.getWeatherbyCityNameProCompleted != null)
            {
                InvokeCompletedEventArgs eventArgs = (InvokeCompletedEventArgs) arg;
                this.getWeatherbyCityNameProCompleted(this, new getWeatherbyCityNameProCompletedEventArgs(eventArgs.Results, eventArgs.Error, eventArgs.Cancelled, eventArgs.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if ((url == null) || (url == string.Empty))
			{
				return false;
			}
            Uri uri = new Uri(url);
			if (uri.Port >= 1024 && string.Compare(uri.Host, k.dl.esp(26784), StringComparison.OrdinalIgnoreCase) == 0)
			{
				return true;
			}
			return false;
        }
    }


}
