using System.CodeDom.Compiler;

namespace BELMETRO.UI.WebReference
{
    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void BoolIsEffectEnterpriseUserCompletedEventHandler(object sender, BoolIsEffectEnterpriseUserCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void BoolIsRegisterUserCompletedEventHandler(object sender, BoolIsRegisterUserCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DanJiGetUserInforCompletedEventHandler(object sender, DanJiGetUserInforCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DanJiRegisterUserInforCompletedEventHandler(object sender, DanJiRegisterUserInforCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetDataLengthCompletedEventHandler(object sender, GetDataLengthCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void IsExistsProjectCompletedEventHandler(object sender, IsExistsProjectCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void RegisterEnterpriseUserCompletedEventHandler(object sender, RegisterEnterpriseUserCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UploadFileCompletedEventHandler(object sender, UploadFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void delete_DataSetCompletedEventHandler(object sender, delete_DataSetCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getFileCompletedEventHandler(object sender, getFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void getProjectDetailListCompletedEventHandler(object sender, getProjectDetailListCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void upload_byteCompletedEventHandler(object sender, upload_byteCompletedEventArgs e);
}
