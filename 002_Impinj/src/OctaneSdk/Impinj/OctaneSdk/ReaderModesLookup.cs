/*
 * Works out which reader modes a given reader can use by looking up its model in one table and its
 * regulatory communications standard in another, then keeping only the modes that both allow. The
 * two static dictionaries are built once, when the class is first used, and are only read after
 * that. GetCompatibleReaderModes is the single entry point. It never hands out the stored lists
 * themselves, because ToList returns a new list. A model or standard missing from its table adds
 * no modes, so the result is an empty list rather than an error. The result follows the order of
 * the model's list, not the standard's.
 */
using System.Collections.Generic;
using System.Linq;
using Impinj.OctaneSdk;

namespace OctaneSdk.Impinj.OctaneSdk
{
	/// <summary>
	/// A helper class to retrieve compatible reader modes tied to readers and/or regulatory zone.
	/// </summary>
	internal static class ReaderModesLookup
	{
		/// <summary>
		/// Modes each reader model supports, keyed by model, with eight entries. SpeedwayR120 and
		/// SpeedwayR220 share the same four modes: three dense-reader modes and AutoSetDenseReader.
		/// The six other models all list the same eleven modes. A model that is in ReaderModel but
		/// not in this table gets no compatible modes at all, so a new model needs its own entry
		/// here. The field is readonly, but the lists inside it are ordinary mutable lists, so
		/// nothing should add to or remove from them at runtime.
		/// </summary>
		private static readonly Dictionary<ReaderModel, List<ReaderMode>> ReaderModeForEachModelMap = new Dictionary<ReaderModel, List<ReaderMode>>
		{
			{ReaderModel.SpeedwayR120,
				new List<ReaderMode>() 
				{
					ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.DenseReaderM4Two, 
					ReaderMode.AutoSetDenseReader
				}
			},

			{ReaderModel.SpeedwayR220,
				new List<ReaderMode>()
				{ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.DenseReaderM4Two, 
					ReaderMode.AutoSetDenseReader
				}
			},

			{ReaderModel.SpeedwayR420,
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput,
					ReaderMode.Hybrid,
					ReaderMode.DenseReaderM4,
					ReaderMode.DenseReaderM8,
					ReaderMode.MaxMiller,
					ReaderMode.DenseReaderM4Two,
					ReaderMode.AutoSetDenseReader,
					ReaderMode.AutoSetDenseReaderDeepScan,
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{ReaderModel.XPortal,
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput,
					ReaderMode.Hybrid,
					ReaderMode.DenseReaderM4,
					ReaderMode.DenseReaderM8,
					ReaderMode.MaxMiller,
					ReaderMode.DenseReaderM4Two,
					ReaderMode.AutoSetDenseReader,
					ReaderMode.AutoSetDenseReaderDeepScan,
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{ReaderModel.XArrayWM,
				new List<ReaderMode>()
				{
					ReaderMode.MaxThroughput,
					ReaderMode.Hybrid,
					ReaderMode.DenseReaderM4,
					ReaderMode.DenseReaderM8,
					ReaderMode.MaxMiller,
					ReaderMode.DenseReaderM4Two,
					ReaderMode.AutoSetDenseReader,
					ReaderMode.AutoSetDenseReaderDeepScan,
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{ReaderModel.XArrayEAP, 
				new List<ReaderMode>()
				{
					ReaderMode.MaxThroughput,
					ReaderMode.Hybrid,
					ReaderMode.DenseReaderM4,
					ReaderMode.DenseReaderM8,
					ReaderMode.MaxMiller,
					ReaderMode.DenseReaderM4Two,
					ReaderMode.AutoSetDenseReader,
					ReaderMode.AutoSetDenseReaderDeepScan,
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{ReaderModel.XArray,
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput,
					ReaderMode.Hybrid,
					ReaderMode.DenseReaderM4,
					ReaderMode.DenseReaderM8,
					ReaderMode.MaxMiller,
					ReaderMode.DenseReaderM4Two,
					ReaderMode.AutoSetDenseReader,
					ReaderMode.AutoSetDenseReaderDeepScan,
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{ReaderModel.XSpan, 
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput,
					ReaderMode.Hybrid,
					ReaderMode.DenseReaderM4,
					ReaderMode.DenseReaderM8,
					ReaderMode.MaxMiller,
					ReaderMode.DenseReaderM4Two,
					ReaderMode.AutoSetDenseReader,
					ReaderMode.AutoSetDenseReaderDeepScan,
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			}
		};

		/// <summary>
		/// Modes each regulatory standard permits, keyed by standard, with nine entries in three
		/// groups. US_FCC_Part_15 allows MaxMiller but not DenseReaderM4Two. The two ETSI
		/// standards, Japan_ARIB_STD_T89 and Korea_MIC_Article_5_2 allow DenseReaderM4Two but not
		/// MaxMiller. The two Australian standards, Hong_Kong_OFTA_1049 and Taiwan_DGT_LP0002 allow
		/// neither. Every entry allows MaxThroughput, Hybrid, DenseReaderM4, DenseReaderM8 and the
		/// five auto-set modes. A standard absent from this table gives an empty result whatever
		/// the model.
		/// </summary>
		private static readonly Dictionary<CommunicationsStandardType, List<ReaderMode>> ReaderModeForEachGlobalConfigurationMap = new Dictionary<CommunicationsStandardType, List<ReaderMode>>
		{
			{CommunicationsStandardType.US_FCC_Part_15,
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput, 
					ReaderMode.Hybrid, 
					ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.MaxMiller, 
					ReaderMode.AutoSetDenseReader, 
					ReaderMode.AutoSetDenseReaderDeepScan, 
					ReaderMode.AutoSetStaticFast, 
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{CommunicationsStandardType.ETSI_302_208, 
				new List<ReaderMode>()
				{
					ReaderMode.MaxThroughput, 
					ReaderMode.Hybrid, 
					ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.DenseReaderM4Two, 
					ReaderMode.AutoSetDenseReader, 
					ReaderMode.AutoSetDenseReaderDeepScan, 
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{CommunicationsStandardType.ETSI_300_220, 
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput, 
					ReaderMode.Hybrid, 
					ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.DenseReaderM4Two, 
					ReaderMode.AutoSetDenseReader, 
					ReaderMode.AutoSetDenseReaderDeepScan, 
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{CommunicationsStandardType.Australia_LIPD_1W,
				new List<ReaderMode>()
				{
					ReaderMode.MaxThroughput, 
					ReaderMode.Hybrid, 
					ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.AutoSetDenseReader, 
					ReaderMode.AutoSetDenseReaderDeepScan, 
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{CommunicationsStandardType.Australia_LIPD_4W, 
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput, 
					ReaderMode.Hybrid, 
					ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.AutoSetDenseReader, 
					ReaderMode.AutoSetDenseReaderDeepScan, 
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{CommunicationsStandardType.Japan_ARIB_STD_T89, 
				new List<ReaderMode>()
				{
					ReaderMode.MaxThroughput, 
					ReaderMode.Hybrid, 
					ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.DenseReaderM4Two, 
					ReaderMode.AutoSetDenseReader, 
					ReaderMode.AutoSetDenseReaderDeepScan, 
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{CommunicationsStandardType.Hong_Kong_OFTA_1049,
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput, 
					ReaderMode.Hybrid, 
					ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.AutoSetDenseReader, 
					ReaderMode.AutoSetDenseReaderDeepScan, 
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{CommunicationsStandardType.Taiwan_DGT_LP0002,
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput, 
					ReaderMode.Hybrid,
					ReaderMode.DenseReaderM4,
					ReaderMode.DenseReaderM8,
					ReaderMode.AutoSetDenseReader,
					ReaderMode.AutoSetDenseReaderDeepScan,
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			},

			{CommunicationsStandardType.Korea_MIC_Article_5_2,
				new List<ReaderMode>() 
				{
					ReaderMode.MaxThroughput, 
					ReaderMode.Hybrid, 
					ReaderMode.DenseReaderM4, 
					ReaderMode.DenseReaderM8, 
					ReaderMode.DenseReaderM4Two, 
					ReaderMode.AutoSetDenseReader, 
					ReaderMode.AutoSetDenseReaderDeepScan, 
					ReaderMode.AutoSetStaticFast,
					ReaderMode.AutoSetStaticDRM,
                    ReaderMode.AutoSetCustom
				}
			}    
		};


		/// <summary>
		/// Returns a list of compatible reader modes given the reader model and the reader's communications standard type.
		/// </summary>
		/// <param name="readerModel">The reader model in which to base the reader mode values off of.</param>
		/// <param name="communicationsStandardType">The reader's communications standard type in which to filter the reader modes off of.</param>
		/// <returns>A list of the compatible reader modes.</returns>
		internal static List<ReaderMode> GetCompatibleReaderModes(ReaderModel readerModel, CommunicationsStandardType communicationsStandardType)
		{
			// Check for modes in the model listing.  If none (i.e. unknown model), return an empty list.
			List<ReaderMode> readerModeForModel;
			// TryGetValue is used instead of the indexer, so an unlisted model does not throw
			// KeyNotFoundException.
			if (!ReaderModeForEachModelMap.TryGetValue(readerModel, out readerModeForModel))
			{
				// An empty list here makes the final intersection empty whatever the standard,
				// since Intersect keeps only the items present in both sequences.
				readerModeForModel = new List<ReaderMode>();
			}

			// Check for modes in the communications listing.  If none (i.e. unknown communications type), return an empty list.
			List<ReaderMode> readerModeForGlobalConfiguration;
			// Both lookups always run, even when the model is already unknown. Intersect walks the
			// model list in order and drops duplicates. For example, SpeedwayR120 with
			// US_FCC_Part_15 gives DenseReaderM4, DenseReaderM8 and AutoSetDenseReader, because
			// the FCC list lacks DenseReaderM4Two. The same model with ETSI_302_208 gives all four
			// of its modes. SpeedwayR420 with Taiwan_DGT_LP0002 gives nine modes, losing MaxMiller
			// and DenseReaderM4Two.
			if (!ReaderModeForEachGlobalConfigurationMap.TryGetValue(communicationsStandardType, out readerModeForGlobalConfiguration))
			{
				readerModeForGlobalConfiguration = new List<ReaderMode>();
			}
			
			// Return only the intersecting modes of the 2 maps
			return readerModeForModel.Intersect(readerModeForGlobalConfiguration).ToList();
		}
	}
}
