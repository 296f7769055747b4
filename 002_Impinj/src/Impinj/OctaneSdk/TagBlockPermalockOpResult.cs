using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
	/// <summary>
	/// Result of a tag permanent block lock operation (see <see cref="TagBlockPermalockOp"/>).
	/// </summary>
	public class TagBlockPermalockOpResult : TagOpResult
	{
		/// <summary>
		/// Gets or sets the result of the tag permanent block lock operation.
		/// </summary>
		/// <remarks>
		/// <para>This parameter indicates the status of a tag "Block Permalock" operation.</para>
		/// </remarks>
		public BlockPermalockResult Result;

		/// <summary>
		/// Initializes an empty instance of the <see cref="TagBlockPermalockOpResult"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TagBlockPermalockOpResult()
		{
		}
	}
}
