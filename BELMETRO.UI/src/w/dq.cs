/*
 * Supplies assemblies the runtime fails to find by loading them from manifest resources.
 * lLHifFIsCLsZtjvFfN0i creates one instance, and its constructor subscribes OnAssemblyResolve to
 * AssemblyResolve. The handler hashes the requested short name into a resource name, loads those
 * bytes as an assembly and caches it by short name.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace w
{
	internal class dq
	{
		public dq()
		{
			a.dn.SLV0fFIsptsZtjvFft17();
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.AssemblyResolve += this.OnAssemblyResolve;
		}

		internal static void lLHifFIsCLsZtjvFfN0i()
		{
			// The static flag prevents a second subscription, which would run the handler twice
			// per request.
			if (!dq.isRegistered)
			{
				dq.isRegistered = true;
				new dq();
			}
		}

		private Assembly OnAssemblyResolve(object b, ResolveEventArgs c)
		{
			if (this.assemblyCache == null)
			{
				this.assemblyCache = new Hashtable();
			}
			// Tries a load only when the cache lacks the requested short name; any failure is
			// swallowed and leaves the cache unchanged.
			if (this.assemblyCache[this.GetShortName(c.Name.Trim())] == null)
			{
				try
				{
					MD5 md = new MD5CryptoServiceProvider();
					byte[] bytes = Encoding.Unicode.GetBytes(this.GetShortName(c.Name.Trim()));
					// The resource name is the esp(27248) string followed by the Base64 MD5 of the
					// UTF-16 short name; MD5 gives 16 bytes, so that suffix is 24 characters.
					string text = k.dl.esp(27248) + Convert.ToBase64String(md.ComputeHash(bytes));
					Type typeFromHandle = Type.GetTypeFromHandle(d.dp.e53w34m968awCm9P85taUZe(33554713));
					Stream manifestResourceStream = typeFromHandle.Assembly.GetManifestResourceStream(text);
					if (manifestResourceStream != null)
					{
						try
						{
							BinaryReader binaryReader = new BinaryReader(manifestResourceStream);
							binaryReader.BaseStream.Position = 0L;
							byte[] array = new byte[manifestResourceStream.Length];
							binaryReader.Read(array, 0, array.Length);
							binaryReader.Close();
							Assembly assembly = Assembly.Load(array);
							// The cache key is the loaded assembly's own short name, so if it
							// differs from the requested one, the lookup below misses and null is
							// returned.
							this.assemblyCache.Add(this.GetShortName(assembly.FullName.Trim()), assembly);
						}
						catch
						{
						}
					}
				}
				catch
				{
				}
			}
			string text2 = "";
			string key = "";
			Assembly result = null;
			try
			{
				text2 = c.Name.Trim();
				key = this.GetShortName(text2);
				if (this.assemblyCache[key] != null)
				{
					result = (Assembly)this.assemblyCache[key];
				}
			}
			catch
			{
			}
			return result;
		}

		private string GetShortName(string b)
		{
			string text = b.Trim();
			int num = text.IndexOf(',');
			if (num >= 0)
			{
				text = text.Substring(0, num);
			}
			return text;
		}

		private Hashtable assemblyCache;

		private static bool isRegistered;
	}
}
