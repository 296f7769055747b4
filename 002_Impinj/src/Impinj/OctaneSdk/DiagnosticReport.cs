/*
 * Carries a list of unsigned metric values. The constructor starts it empty, but the setter can
 * replace it with any list, including null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
	public class DiagnosticReport
	{
		private List<uint> metrics;

		public List<uint> Metrics
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return metrics;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				metrics = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DiagnosticReport()
		{
			Metrics = new List<uint>();
		}
	}
}
