/*
 * Maps antenna IDs on a reader model to the sector and ring groups of its antenna array, and gives
 * a per-model list of antenna IDs in a set order. The static constructor fills per-array tables,
 * then links the three XArray models to the same tables and XSpan to its own. Each public method
 * looks the model up in one of these maps and returns a read-only result. An unknown model gives
 * an empty collection, while an unknown sector or ring number throws from the dictionary indexer.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
	public static class AntennaUtilities
	{
		/// <summary>
		/// Sector 1 holds IDs 1–4, and sectors 2–9 each take the same position from every eight-ID
		/// ring. For example, sector 2 is 5, 13, 21, 29, 37 and 45.
		/// </summary>
		private static readonly Dictionary<ushort, IList<ushort>> xArraySectors;

		/// <summary>
		/// Sector 1 holds only ID 1, sector 2 holds the even IDs 2–12 and sector 3 the odd IDs
		/// 3–13.
		/// </summary>
		private static readonly Dictionary<ushort, IList<ushort>> xSpanSectors;

		/// <summary>
		/// Ring 1 holds IDs 1–4 and rings 2–7 hold eight IDs each, so 4 + 6 × 8 = 52 IDs in all.
		/// </summary>
		private static readonly Dictionary<ushort, IList<ushort>> xArrayRings;

		private static readonly List<ushort> xArrayOptimizedAntennas;

		private static readonly List<ushort> xSpanOptimizedAntennas;

		private static readonly Dictionary<ReaderModel, IDictionary<ushort, IList<ushort>>> sectorsByModel;

		private static readonly Dictionary<ReaderModel, IList<ushort>> optimizedAntennasByModel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ReadOnlyCollection<ushort> GetAvailableSectors(ReaderModel model)
		{
			// The keys are copied into a new list, so an unknown model yields an empty collection.
			IList<ushort> list = new List<ushort>();
			if (sectorsByModel.ContainsKey(model))
			{
				foreach (ushort key in sectorsByModel[model].Keys)
				{
					list.Add(key);
				}
			}

			return new ReadOnlyCollection<ushort>(list);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ReadOnlyCollection<ushort> GetOptimizedAntennaList(ReaderModel model)
		{
			IList<ushort> list = new List<ushort>();
			if (optimizedAntennasByModel.ContainsKey(model))
			{
				// ReadOnlyCollection wraps this shared static list rather than copying it, so
				// callers can read it but not change it.
				list = optimizedAntennasByModel[model];
			}

			return new ReadOnlyCollection<ushort>(list);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ReadOnlyCollection<ushort> GetAntennaIdsBySector(ushort sector, ReaderModel model)
		{
			List<ushort> list = new List<ushort>();
			if (sectorsByModel.ContainsKey(model))
			{
				// A model in the map with a sector number it lacks throws KeyNotFoundException
				// here. An unknown model returns empty.
				list.AddRange(sectorsByModel[model][sector]);
			}

			return new ReadOnlyCollection<ushort>(list);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ReadOnlyCollection<ushort> GetAntennaIdsBySector(IEnumerable<ushort> sectors, ReaderModel model)
		{
			List<ushort> list = new List<ushort>();
			if (sectorsByModel.ContainsKey(model))
			{
				// IDs are joined in the order the sectors are given, so a repeated sector repeats
				// its IDs. For example, sectors {1, 2} on XArray give 1–4 and then 5, 13, 21, 29,
				// 37, 45.
				foreach (ushort sector in sectors)
				{
					list.AddRange(sectorsByModel[model][sector]);
				}
			}

			return new ReadOnlyCollection<ushort>(list);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ReadOnlyCollection<ushort> GetAntennaIdsByRing(IEnumerable<ushort> rings, ReaderModel model)
		{
			List<ushort> list = new List<ushort>();
			// Rings exist only in the XArray tables, so XSpan and other models return an empty
			// collection.
			if (model == ReaderModel.XArray || model == ReaderModel.XArrayEAP || model == ReaderModel.XArrayWM)
			{
				foreach (ushort ring in rings)
				{
					// A ring outside 1–7 throws KeyNotFoundException. For example, ring 2 gives
					// IDs 5–12.
					list.AddRange(xArrayRings[ring]);
				}
			}

			return new ReadOnlyCollection<ushort>(list);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static AntennaUtilities()
		{
			xArraySectors = new Dictionary<ushort, IList<ushort>>
			{
				{
					1,
					new List<ushort> { 1, 2, 3, 4 }
				},
				{
					2,
					new List<ushort> { 5, 13, 21, 29, 37, 45 }
				},
				{
					3,
					new List<ushort> { 6, 14, 22, 30, 38, 46 }
				},
				{
					4,
					new List<ushort> { 7, 15, 23, 31, 39, 47 }
				},
				{
					5,
					new List<ushort> { 8, 16, 24, 32, 40, 48 }
				},
				{
					6,
					new List<ushort> { 9, 17, 25, 33, 41, 49 }
				},
				{
					7,
					new List<ushort> { 10, 18, 26, 34, 42, 50 }
				},
				{
					8,
					new List<ushort> { 11, 19, 27, 35, 43, 51 }
				},
				{
					9,
					new List<ushort> { 12, 20, 28, 36, 44, 52 }
				}
			};
			xSpanSectors = new Dictionary<ushort, IList<ushort>>
			{
				{
					1,
					new List<ushort> { 1 }
				},
				{
					2,
					new List<ushort> { 2, 4, 6, 8, 10, 12 }
				},
				{
					3,
					new List<ushort> { 3, 5, 7, 9, 11, 13 }
				}
			};
			xArrayRings = new Dictionary<ushort, IList<ushort>>
			{
				{
					1,
					new List<ushort> { 1, 2, 3, 4 }
				},
				{
					2,
					new List<ushort> { 5, 6, 7, 8, 9, 10, 11, 12 }
				},
				{
					3,
					new List<ushort> { 13, 14, 15, 16, 17, 18, 19, 20 }
				},
				{
					4,
					new List<ushort> { 21, 22, 23, 24, 25, 26, 27, 28 }
				},
				{
					5,
					new List<ushort> { 29, 30, 31, 32, 33, 34, 35, 36 }
				},
				{
					6,
					new List<ushort> { 37, 38, 39, 40, 41, 42, 43, 44 }
				},
				{
					7,
					new List<ushort> { 45, 46, 47, 48, 49, 50, 51, 52 }
				}
			};
			// This list has 52 entries, one for each slot of the XArray ID range.
			xArrayOptimizedAntennas = new List<ushort>
			{
				45, 16, 35, 6, 41, 28, 47, 18, 29, 8,
				43, 22, 4, 49, 20, 31, 10, 37, 24, 51,
				14, 33, 12, 39, 26, 2, 13, 32, 11, 38,
				25, 52, 15, 34, 5, 40, 27, 46, 1, 17,
				36, 7, 42, 21, 48, 19, 30, 9, 44, 23,
				50, 3
			};
			xSpanOptimizedAntennas = new List<ushort>
			{
				1, 2, 3, 4, 5, 6, 7, 8, 9, 10,
				11, 12, 13
			};
			// The three XArray variants point to the same dictionary instance, so they share the
			// same sector layout.
			sectorsByModel = new Dictionary<ReaderModel, IDictionary<ushort, IList<ushort>>>
			{
				{
					ReaderModel.XArray,
					xArraySectors
				},
				{
					ReaderModel.XArrayEAP,
					xArraySectors
				},
				{
					ReaderModel.XArrayWM,
					xArraySectors
				},
				{
					ReaderModel.XSpan,
					xSpanSectors
				}
			};
			optimizedAntennasByModel = new Dictionary<ReaderModel, IList<ushort>>
			{
				{
					ReaderModel.XArray,
					xArrayOptimizedAntennas
				},
				{
					ReaderModel.XArrayEAP,
					xArrayOptimizedAntennas
				},
				{
					ReaderModel.XArrayWM,
					xArrayOptimizedAntennas
				},
				{
					ReaderModel.XSpan,
					xSpanOptimizedAntennas
				}
			};
		}
	}
}
