/*
 * Defines an attribute that can be applied several times to one target and holds three boolean
 * flags, all true by default. Each flag has a getter and setter pair marked SpecialName, the way
 * property accessors are, though no property declares them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace v
{
	/// <summary>
	/// AllowMultiple lets the attribute appear several times on one target, and Inherited = false
	/// keeps it off derived classes and overrides.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, Inherited = false, AllowMultiple = true)]
	[ComVisible(true)]
	internal sealed class dr : Attribute
	{
		public dr()
		{
			a.dn.SLV0fFIsptsZtjvFft17();
			this.flagOne = true;
			this.flagTwo = true;
			this.flagThree = true;
		}

		[SpecialName]
		public bool ewh()
		{
			return this.flagOne;
		}

		[SpecialName]
		public void ewi(bool b)
		{
			this.flagOne = b;
		}

		[SpecialName]
		public bool ewj()
		{
			return this.flagTwo;
		}

		[SpecialName]
		public void ewk(bool b)
		{
			this.flagTwo = b;
		}

		[SpecialName]
		public bool ewl()
		{
			return this.flagThree;
		}

		[SpecialName]
		public void ewm(bool b)
		{
			this.flagThree = b;
		}

		private bool flagOne;

		private bool flagTwo;

		private bool flagThree;
	}
}
