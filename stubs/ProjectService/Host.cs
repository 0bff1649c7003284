// Stand-in for the project exchange server: a small HTTP host for Service1.asmx (HttpListener in front of
// System.Web's ASP.NET runtime), doing what xsp4 would; Debian 12's xsp4 4.2 does not start under Mono 6.8.
// Start: mono bin/ProjectService.exe [root folder] [prefix, default http://127.0.0.1:8090/]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace ProjectService
{
    public class Host : MarshalByRefObject
    {
        public static void Main(string[] args)
        {
            string root = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            string prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8090/";
            Host host = (Host) ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
            host.Run(prefix);
        }

        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting proxy that Main gets for this Host never expires, so
            // the endless Run loop in the ASP.NET AppDomain keeps working.
            return null;
        }

        public void Run(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Service1.asmx at " + prefix + "Service1.asmx, root " + HttpRuntime.AppDomainAppPath);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(c => HttpRuntime.ProcessRequest(new ListenerWorkerRequest((HttpListenerContext) c)), context);
            }
        }
    }

    internal class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext context;

        public ListenerWorkerRequest(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            this.context = context;
        }

        public override string GetHttpVerbName() { return context.Request.HttpMethod; }
        public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }
        public override string[][] GetUnknownRequestHeaders()
        {
            return context.Request.Headers.AllKeys.Where(k => GetKnownRequestHeaderIndex(k) < 0).Select(k => new[] { k, context.Request.Headers[k] }).ToArray();
        }
        public override byte[] GetPreloadedEntityBody() { return null; }
        public override bool IsEntireEntityBodyIsPreloaded() { return false; }
        public override int ReadEntityBody(byte[] buffer, int size) { return context.Request.InputStream.Read(buffer, 0, size); }
        public override int ReadEntityBody(byte[] buffer, int offset, int size) { return context.Request.InputStream.Read(buffer, offset, size); }
        /// <summary>
        /// statusDescription is dropped, so HttpListener sends its own reason phrase for the code.
        /// </summary>
        public override void SendStatus(int statusCode, string statusDescription) { context.Response.StatusCode = statusCode; }
        public override void SendKnownResponseHeader(int index, string value)
        {
            switch (index)
            {
                case HeaderContentType: context.Response.ContentType = value; break;
                case HeaderContentLength: context.Response.ContentLength64 = long.Parse(value); break;
                // These headers are discarded, and HttpListener writes its own framing and
                // connection headers.
                case HeaderTransferEncoding: case HeaderConnection: case HeaderKeepAlive: case HeaderDate: case HeaderServer: break;
                default: context.Response.AddHeader(GetKnownResponseHeaderName(index), value); break;
            }
        }
        public override void SendUnknownResponseHeader(string name, string value) { context.Response.AddHeader(name, value); }
        public override void SendResponseFromMemory(byte[] data, int length) { context.Response.OutputStream.Write(data, 0, length); }
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream f = File.OpenRead(filename))
            {
                f.Position = offset;
                byte[] data = new byte[length];
                SendResponseFromMemory(data, f.Read(data, 0, data.Length));
            }
        }
        public override void EndOfRequest() { context.Response.Close(); }
    }
}
