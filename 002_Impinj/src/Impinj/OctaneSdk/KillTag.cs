namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Inherits the tag targeting and access settings of ReadTagMemoryParams and adds only the kill
    /// password.
    /// </summary>
    public class KillTagParams : ReadTagMemoryParams
    {
        private string mKillPassword;

        /// <summary>
        /// Password required to kill the tag.
        /// </summary>
        /// <remarks>
        /// The password should be entered in hexadecimal format (`00000000`).
        /// </remarks>
        public string KillPassword
        {
            get { return mKillPassword; }
            // Stored unchanged; no check of length or hex format is done here.
            set { mKillPassword = value; }
        }
    }

    public class KillTagResult
    {
        private TagKillOpResult mKillResult;

        public TagKillOpResult KillResult
        {
            get { return mKillResult; }
            set { mKillResult = value; }
        }
    }
}
