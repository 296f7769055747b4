using System.Runtime.CompilerServices;

namespace Impinj.OctaneSdk
{
	/// <summary>
	/// Tag operation to permanently lock blocks of memory that are already locked.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Blocks of memory are specified in the <see cref="TagBlockPermalockOp.BlockMask"/> property.
	/// </para>
	///	<para>
	/// This tag operation writes no tag memory data and therefore no <see cref="TagData"/> field is provided in this <see cref="TagOp"/>.
	/// </para>
	/// </remarks>
	public class TagBlockPermalockOp : TagOp
	{
		private TagData _accessPassword;
		private BlockPermalockMask _blockMask;

		#region ---------------------Public Properties------------------------

		/// <summary>
		/// Gets or sets the access password used for the operation.
		/// </summary>
		/// <remarks>
		/// <para>
		/// A <c>null</c> value is ignored and the current password is kept. By default the password is an empty <see cref="TagData"/>.
		/// </para>
		/// </remarks>
		public TagData AccessPassword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _accessPassword;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Together with the constructor's default, this check means AccessPassword never
				// returns null, so callers can read it without a null test.
				if (value != null)
				{
					_accessPassword = value;
				}
			}
		}

		/// <summary>
		/// Represents the memory blocks of tag memory to be locked permanently based on a mask into each specific memory block.
		/// </summary>
		public BlockPermalockMask BlockMask
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _blockMask;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Unlike AccessPassword, null is stored as given, and the mask stays null until
				// assigned.
				_blockMask = value;
			}
		}

		#endregion

		#region ---------------------Public Methods------------------------

		/// <summary>
		/// Initializes an empty instance of the <see cref="TagBlockPermalockOp"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TagBlockPermalockOp()
		{
			// Sets the empty default the AccessPassword remarks describe; the setter cannot
			// replace it with null.
			_accessPassword = new TagData();
		}

		#endregion
	}
}
