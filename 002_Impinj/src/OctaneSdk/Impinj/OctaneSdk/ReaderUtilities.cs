/*
 * Turns a transmit frequency into its 1-based position in the reader's TxFrequencies, in listed
 * order for ETSI or ascending order for FCC; an unlisted frequency gives 0.
 */
using System;
using System.Linq;
using Impinj.OctaneSdk;

namespace OctaneSdk.Impinj.OctaneSdk
{
	internal static class ReaderUtilities
	{
		internal static UInt16 GetETSITxFreqIndex(double freq, FeatureSet readerCapabilities)
		{
			return (UInt16)(readerCapabilities.TxFrequencies.IndexOf(freq) + 1);
		}

		internal static UInt16 GetFCCTxFreqIndex(double freq, FeatureSet readerCapabilities)
		{
			return (UInt16)((readerCapabilities.TxFrequencies.OrderBy(f => f).ToList().IndexOf(freq)) + 1);
		}
	}
}
