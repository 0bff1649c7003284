/*
 * Caches the handle of its assembly's first module once, in the static constructor, then turns
 * metadata tokens into runtime type and field handles within that module.
 */
using System;

namespace d
{
	internal class dp
	{
		public dp()
		{
			a.dn.SLV0fFIsptsZtjvFft17();
		}

		static dp()
		{
			a.dn.SLV0fFIsptsZtjvFft17();
			dp.evz = typeof(dp).Assembly.GetModules()[0].ModuleHandle;
		}

		internal static RuntimeTypeHandle e53w34m968awCm9P85taUZe(int token)
		{
			return dp.evz.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		internal static RuntimeFieldHandle q3oMVe54wE47w4v68C7s2I(int token)
		{
			return dp.evz.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		internal static ModuleHandle evz;
	}
}
