// The program's SOAP proxy for the project exchange web service (Service1), written in the style of
// a generated web reference. Its URL is the setting BELMETRO_UI_WebReference_Service1.
namespace BELMETRO.UI.WebReference
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code"), WebServiceBinding(Name="Service1Soap", Namespace="http://tempuri.org/")]
    public class Service1 : SoapHttpClientProtocol
    {
        public Service1()
        {
            this.Url = global::BELMETRO.UI.Settings.Default.BELMETRO_UI_WebReference_Service1;
        }

        [SoapDocumentMethod("http://tempuri.org/getProjectDetailList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public TX_ProjectDetail[] getProjectDetailList(string userName)
        {
            return (TX_ProjectDetail[]) this.Invoke("getProjectDetailList", new object[] { userName })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/BoolIsRegisterUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int BoolIsRegisterUser(string userName)
        {
            return (int) this.Invoke("BoolIsRegisterUser", new object[] { userName })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/IsExistsProject", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int IsExistsProject(string projectGuidId, string userName)
        {
            return (int) this.Invoke("IsExistsProject", new object[] { projectGuidId, userName })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/UploadFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string UploadFile([XmlElement(DataType="base64Binary")] byte[] fs, int offset, string projectGuidId)
        {
            return (string) this.Invoke("UploadFile", new object[] { fs, offset, projectGuidId })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/upload_byte", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string upload_byte(string projectGuidId)
        {
            return (string) this.Invoke("upload_byte", new object[] { projectGuidId })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/delete_DataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int delete_DataSet(string projectGuidId, string userName)
        {
            return (int) this.Invoke("delete_DataSet", new object[] { projectGuidId, userName })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetDataLength", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public long GetDataLength(string projectGuidId, string userName)
        {
            return (long) this.Invoke("GetDataLength", new object[] { projectGuidId, userName })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/getFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType="base64Binary")]
        public byte[] getFile(string projectGuidId, long offset, int size)
        {
            return (byte[]) this.Invoke("getFile", new object[] { projectGuidId, offset, size })[0];
        }
    }

    [GeneratedCode("System.Xml", "2.0.50727.5420"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType(Namespace="http://tempuri.org/")]
    public class TX_ProjectDetail
    {
        public string ProjectGuidId { get; set; }
        public string ProjectName { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime ModifyDate { get; set; }
        public int FileCount { get; set; }
        public int IsEncrypt { get; set; }
        public string Password { get; set; }
        public string Comment { get; set; }
        public string DKey { get; set; }
        public int AreaId { get; set; }
        public int ModuleId { get; set; }
        public int AppType { get; set; }
        public int IsDeleted { get; set; }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class BoolIsEffectEnterpriseUserCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal BoolIsEffectEnterpriseUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class BoolIsRegisterUserCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal BoolIsRegisterUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return (int) this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class DanJiGetUserInforCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal DanJiGetUserInforCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class DanJiRegisterUserInforCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal DanJiRegisterUserInforCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class GetDataLengthCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal GetDataLengthCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public long Result { get { this.RaiseExceptionIfNecessary(); return (long) this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class IsExistsProjectCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal IsExistsProjectCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return (int) this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class RegisterEnterpriseUserCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal RegisterEnterpriseUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class UploadFileCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal UploadFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string) this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class delete_DataSetCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal delete_DataSetCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return (int) this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class getFileCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal getFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public byte[] Result { get { this.RaiseExceptionIfNecessary(); return (byte[]) this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class getProjectDetailListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal getProjectDetailListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TX_ProjectDetail[] Result { get { this.RaiseExceptionIfNecessary(); return (TX_ProjectDetail[]) this.results[0]; } }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420"), DebuggerStepThrough, DesignerCategory("code")]
    public class upload_byteCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;
        internal upload_byteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string) this.results[0]; } }
    }
}
