// Stand-in for the project exchange server: the ASMX web service behind BELMETRO.UI.WebReference.Service1.
// DataDir (web.config) holds users.txt (the registered users, one a line) and per project <guid>.part
// (chunks while uploading), <guid>.dat (the gzip'd surrogate) and <guid>.xml (its TX_ProjectDetail row).
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;
using CompressDataSet;

namespace ProjectService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Service1 : WebService
    {
        private const string Uploaded = "工程上传成功!";
        private const string Failed = "工程上传失败!";
        private static readonly object sync = new object();
        private static readonly XmlSerializer xml = new XmlSerializer(typeof(TX_ProjectDetail));

        [WebMethod]
        public TX_ProjectDetail[] getProjectDetailList(string userName)
        {
            lock (sync)
            {
                if (!IsRegistered(userName))
                    return new TX_ProjectDetail[0];
                return Directory.GetFiles(DataDir, "*.xml").Select(f => Load(Path.GetFileNameWithoutExtension(f)))
                    .Where(p => p != null && p.DKey == userName).OrderBy(p => p.CreateDate).ToArray();
            }
        }

        [WebMethod]
        public int BoolIsRegisterUser(string userName)
        {
            return IsRegistered(userName) ? 1 : 0;
        }

        [WebMethod]
        public int IsExistsProject(string projectGuidId, string userName)
        {
            lock (sync)
            {
                TX_ProjectDetail p = Load(projectGuidId);
                return p != null && p.DKey == userName ? 1 : 0;
            }
        }

        [WebMethod]
        public string UploadFile(byte[] fs, int offset, string projectGuidId)
        {
            string part = FileOf(projectGuidId, ".part");
            if (part == null || fs == null || offset < 0 || (offset > 0 && !File.Exists(part)))
                return "False";
            lock (sync)
            {
                using (FileStream f = new FileStream(part, offset == 0 ? FileMode.Create : FileMode.Open))
                {
                    if (offset > f.Length)
                        return "False";
                    f.SetLength(offset);
                    f.Position = offset;
                    f.Write(fs, 0, fs.Length);
                }
            }
            return "True";
        }

        [WebMethod]
        public string upload_byte(string projectGuidId)
        {
            string part = FileOf(projectGuidId, ".part");
            lock (sync)
            {
                if (part == null || !File.Exists(part))
                    return Failed;
                try
                {
                    TX_ProjectDetail p = ReadProject(File.ReadAllBytes(part), projectGuidId);
                    TX_ProjectDetail old = Load(projectGuidId);
                    if (p == null || !IsRegistered(p.DKey) || (old != null && old.DKey != p.DKey))
                        return Failed;
                    File.Copy(part, FileOf(projectGuidId, ".dat"), true);
                    using (FileStream f = File.Create(FileOf(projectGuidId, ".xml")))
                        xml.Serialize(f, p);
                    return Uploaded;
                }
                catch (Exception)
                {
                    return Failed;
                }
                finally
                {
                    File.Delete(part);
                }
            }
        }

        [WebMethod]
        public int delete_DataSet(string projectGuidId, string userName)
        {
            lock (sync)
            {
                TX_ProjectDetail p = Load(projectGuidId);
                if (p == null || p.DKey != userName || !IsRegistered(userName))
                    return 0;
                File.Delete(FileOf(projectGuidId, ".dat"));
                File.Delete(FileOf(projectGuidId, ".xml"));
                return 1;
            }
        }

        [WebMethod]
        public long GetDataLength(string projectGuidId, string userName)
        {
            lock (sync)
            {
                TX_ProjectDetail p = Load(projectGuidId);
                return p != null && p.DKey == userName ? new FileInfo(FileOf(projectGuidId, ".dat")).Length : 0L;
            }
        }

        [WebMethod]
        public byte[] getFile(string projectGuidId, long offset, int size)
        {
            string dat = FileOf(projectGuidId, ".dat");
            lock (sync)
            {
                if (dat == null || !File.Exists(dat) || offset < 0 || size <= 0)
                    return null;
                using (FileStream f = File.OpenRead(dat))
                {
                    if (offset >= f.Length)
                        return null;
                    byte[] chunk = new byte[Math.Min(size, f.Length - offset)];
                    f.Position = offset;
                    int read = 0;
                    while (read < chunk.Length)
                        read += f.Read(chunk, read, chunk.Length - read);
                    return chunk;
                }
            }
        }

        private static string DataDir
        {
            get
            {
                string dir = Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["DataDir"] ?? "App_Data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        private static string FileOf(string guid, string ext)
        {
            if (string.IsNullOrEmpty(guid) || !guid.All(c => char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '{' || c == '}'))
                return null;
            return Path.Combine(DataDir, guid + ext);
        }

        private static bool IsRegistered(string userName)
        {
            string users = Path.Combine(DataDir, "users.txt");
            return !string.IsNullOrEmpty(userName) && File.Exists(users) && File.ReadAllLines(users).Any(l => l.Trim() == userName);
        }

        private static TX_ProjectDetail Load(string guid)
        {
            string f = FileOf(guid, ".xml");
            if (f == null || !File.Exists(f) || !File.Exists(FileOf(guid, ".dat")))
                return null;
            using (FileStream s = File.OpenRead(f))
                return (TX_ProjectDetail) xml.Deserialize(s);
        }

        // The upload is a gzip'd BinaryFormatter'd DataSetSurrogate; its TX_ProjectDetail table holds the project.
        private static TX_ProjectDetail ReadProject(byte[] data, string guid)
        {
            DataSetSurrogate surrogate;
            using (GZipStream z = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                surrogate = new BinaryFormatter { Binder = new SurrogateBinder() }.Deserialize(z) as DataSetSurrogate;
            DataTable t = surrogate?.ConvertToDataSet().Tables["TX_ProjectDetail"];
            DataRow r = t?.Rows.Cast<DataRow>().FirstOrDefault(x => t.Columns.Contains("ProjectGuidId") && Convert.ToString(x["ProjectGuidId"]) == guid);
            if (r == null)
                return null;
            Func<string, object> v = c => t.Columns.Contains(c) && r[c] != DBNull.Value ? r[c] : null;
            return new TX_ProjectDetail
            {
                ProjectGuidId = guid,
                ProjectName = Convert.ToString(v("ProjectName")),
                CreateDate = Convert.ToDateTime(v("CreateDate")),
                ModifyDate = Convert.ToDateTime(v("ModifyDate")),
                FileCount = Convert.ToInt32(v("FileCount")),
                IsEncrypt = Convert.ToInt32(v("IsEncrypt")),
                Password = Convert.ToString(v("Password")),
                Comment = Convert.ToString(v("Comment")),
                DKey = Convert.ToString(v("DKey")),
                AreaId = Convert.ToInt32(v("AreaId")),
                ModuleId = Convert.ToInt32(v("ModuleId")),
                AppType = Convert.ToInt32(v("AppType")),
                IsDeleted = Convert.ToInt32(v("IsDeleted")),
            };
        }

        private sealed class SurrogateBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                Type e = type;
                while (e != null && e.IsArray)
                    e = e.GetElementType();
                if (e == null || !(e.Assembly == typeof(DataSetSurrogate).Assembly || (e.Assembly == typeof(object).Assembly && e.Namespace == "System"
                    && !typeof(Delegate).IsAssignableFrom(e) && e.FullName != "System.DelegateSerializationHolder")))
                    throw new SerializationException("Unexpected type in project data: " + typeName);
                return type;
            }
        }
    }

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
}
