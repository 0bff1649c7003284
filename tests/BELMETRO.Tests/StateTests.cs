/*
 * Checks that the many static names for the current project, the project database and the licence
 * state all read one shared value, and tries the file, file-type and XML helpers the forms call.
 * The project tests set state under one name and read it back under every other. Being in the
 * "Data" collection makes xUnit run these tests one at a time with the data tests, so the shared
 * statics are not changed under them.
 */
using System;
using System.IO;
using System.Xml;
using BELMETRO.BLL;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.Model;
using BELMETRO.UI;
using Xunit;

namespace BELMETRO.Tests
{
    /// <summary>The program's state holders and helpers as the forms use them (they share static state with the data tests).</summary>
    [Collection("Data")]
    public class StateTests
    {
        [Fact]
        public void CurrentProjectSetUnderOneNameIsReadUnderTheOthers()
        {
            Model.TX_ProjectDetail project = new Model.TX_ProjectDetail { ProjectGuidId = "p-1", ProjectName = "工程1", AreaId = 3 };
            // Assert.Same expects each holder below to return this very instance, not an equal
            // copy.
            TBGlobal.projectHelper.ProjectItem = project;
            Assert.Same(project, UserInfor.CurrentUserInfor.currentProjectInfor);
            Assert.Same(project, CurrentState.GetCurrentProject());
            Assert.Same(project, MainModel.ProjectDetailSelect);
            Assert.Same(project, RunEnvironment.userProject);
            Assert.Same(project, Session.Context.CurrentUser.CurrentAppProject);
            Assert.Same(project, CurrentProjectManager.GetModel());
            Assert.Same(project, ProjectUtils.CurrentProject);
            Assert.Same(project, Global.SelectedProjectInfo);
            Assert.Equal("p-1", Global.GetInstance().ProjectGuidId);
            Assert.Equal("p-1", PubConstant.ProjectGuidId);
            // AreaId 3 comes back as the string "3".
            Assert.Equal("3", PageManager.CurrentAreaId());

            // Clearing through CurrentState must also clear what PubConstant and StationConfig
            // report.
            CurrentState.SetCurrentProject(null);
            Assert.False(PubConstant.HasProject);
            Assert.Null(StationConfig.GetCurrentProject());
        }

        [Fact]
        public void DatabaseSwitchedUnderOneNameIsTheOneTheDataLayerReads()
        {
            string a = DataDb.NewFile(false), b = DataDb.NewFile(false);
            BLL.TX_ProjectDetail details = new BLL.TX_ProjectDetail();
            // The row below goes into database a only.
            CurrentState.SetProjectDb(a);
            details.Add(new Model.TX_ProjectDetail { ProjectGuidId = "pa", ProjectName = "A", CreateDate = DateTime.Now, ModifyDate = DateTime.Now });

            // details was built before this switch yet now reads b, which is empty, so the data
            // layer must look up the path on each call rather than keep it from construction.
            UserInfor.CurrentUserInfor.currentProjectPath = b;
            Assert.Empty(details.GetModelList(""));
            Assert.Equal(b, TBGlobal.Repdb);
            Assert.Equal(b, CurrentState.GetProjectDb());
            Assert.Equal(b, MainModel.ProjectFilePath);

            // Switching back by another route makes the single row "pa" visible again.
            PubInfo.LoadProject(a);
            Assert.Equal("pa", Assert.Single(details.GetModelList("")).ProjectGuidId);
            Assert.Equal(a, PathHelper.ProjectPath);
        }

        [Fact]
        public void WithoutTheDongleEveryLicenceCheckRefuses()
        {
            // The test assumes no dongle is attached.
            Assert.False(KeyHelper.IsOpen());
            // Setting the flag to true must not stick: the getter still returns false without the
            // dongle, and the finally block sets it back to false so later tests start
            // unregistered.
            MainModel.IsRegistered = true;
            try
            {
                Assert.False(MainModel.IsRegistered);
                Assert.False(StationConfig.IsRegistered());
                Assert.False(SystemReg.GetIsReg());
                Assert.False(LicenseDB.GetSystemLicense().CheckAuth("menu5188"));
                Assert.False(GloableVariable.isUnLockWork());
                Assert.False(UserInfor.CurrentUserInfor.IsOffcial);
                Assert.False(ProjectPermissionProperty.PrintTableEnable);
                Assert.False(CurrentState.cuw());
                Assert.Empty(TBGlobal.areaidlist);
            }
            finally
            {
                MainModel.IsRegistered = false;
            }
        }

        [Fact]
        public void SheetBytesRoundTripThroughFileHelper()
        {
            byte[] sheet = { 0x42, 0x4D, 0, 1, 2, 255 };
            // For a byte array, Serialize is expected to hand back the same bytes unchanged.
            byte[] stored = FileHelper.Serialize((object)sheet);
            Assert.Equal(sheet, stored);

            // A fresh GUID folder that does not yet exist, so CreateFile must create the directory
            // itself.
            string path = Path.Combine(Path.GetTempPath(), "belmetro-" + Guid.NewGuid().ToString("N"), "sheet.cll");
            FileHelper.CreateFile(stored, path);
            Assert.Equal(sheet, FileHelper.GetFileStream(path));
            FileHelper.DeleteTmpFiles(Path.GetDirectoryName(path));
            // DeleteTmpFiles must empty the folder but keep it, since GetFileSystemEntries throws
            // on a missing directory.
            Assert.Empty(Directory.GetFileSystemEntries(Path.GetDirectoryName(path)));
        }

        [Theory]
        [InlineData(BasicInfoType.工程文件, "工程")]
        [InlineData((int)(AppFileType.WORKBOOK | AppFileType.FOLDER), "表格")]
        [InlineData((int)(FileType.DynamicUnion | FileType.Info), "动态汇总表")]
        [InlineData(0, "文件")]
        public void FileTypeText(int fileType, string text)
        {
            Assert.Equal(text, ConverToFileType.GetFileType(fileType));
        }

        [Fact]
        public void XmlHelperReadsAndWritesSheetNotes()
        {
            string note = "<r xmlns:ns0=\"urn:p\"><ns0:properties a=\"1\"/><ns0:properties a=\"2\"/><MinValue/></r>";
            // The ns0 prefix in the XPath must resolve through the namespace declared in the note.
            Assert.Equal(2, XmlHelper.GetNodeList(note, "//child::ns0:properties").Count);
            // A missing node reads as an empty string, not null.
            Assert.Equal(string.Empty, XmlHelper.ReadXML(note, "E", "ParamName"));

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(note);
            XmlHelper.InsertNode(doc, "E", "MinValue", "ParamName", "a=1;");
            // The update replaces the value just inserted, so only "b=2;" is read back.
            XmlHelper.UpdateNodeByXML(doc, "ParamName", "b=2;");
            Assert.Equal("b=2;", XmlHelper.ReadXML(doc.InnerXml, "E", "ParamName"));
        }
    }
}
