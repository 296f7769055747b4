/*
 * Outcome of a QT get operation: a status, a data profile and an access range, each in a public
 * read-write property. The properties only store and return their backing fields, with no checks,
 * so each holds whatever was last assigned. Until something is assigned, each holds its type's
 * default value.
 */
namespace Impinj.OctaneSdk
{
    public class TagQtGetOpResult : TagOpResult
    {
        private QtGetConfigResultStatus result;
        private QtDataProfile dataProfile;
        private QtAccessRange accessRange;

        public QtGetConfigResultStatus Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }

        public QtDataProfile DataProfile
        {
            get
            {
                return this.dataProfile;
            }
            set
            {
                this.dataProfile = value;
            }
        }

        public QtAccessRange AccessRange
        {
            get
            {
                return this.accessRange;
            }
            set
            {
                this.accessRange = value;
            }
        }
    }
}
