/*
 * Holds the host address, port and TLS flag for a connection attempt. The plain properties perform
 * no checks, and until they are set the values stay at null, 0 and false.
 */
using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
	internal class AsyncConnectInfo
	{
		private string address;

		private int port;

		private bool useTls;

		public string Address
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return address;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				address = value;
			}
		}

		public int Port
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return port;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				port = value;
			}
		}

		public bool UseTLS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return useTls;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				useTls = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AsyncConnectInfo()
		{
		}
	}
}
