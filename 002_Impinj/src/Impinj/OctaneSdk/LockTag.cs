namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Adds a single lock setting on top of the read parameters.
    /// </summary>
    public class LockTagParams : ReadTagMemoryParams
    {
        private LockType mLockUserMemory;

        /// <summary>
        /// Required access permission state of the tag user memory bank.
        /// </summary>
        public LockType LockUserMemory
        {
            get { return mLockUserMemory; }
            set { mLockUserMemory = value; }
        }

        /// <summary>
        /// Create an instance of LockTagParams.
        /// </summary>
        public LockTagParams()
        {
            // Defaults to LockType.None, so a new instance asks for no change to user memory until
            // a caller sets this.
            LockUserMemory = LockType.None;
        }
    }

    /// <summary>
    /// Holds only the result of the lock operation.
    /// </summary>
    public class LockTagResult
    {
        private TagLockOpResult mLockResult;

        public TagLockOpResult LockResult
        {
            get { return mLockResult; }
            set { mLockResult = value; }
        }
    }
}
