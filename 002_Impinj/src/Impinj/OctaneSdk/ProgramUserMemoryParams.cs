/*
 * Carries two values beyond those of ProgramTagMemoryParams, a block string and a word pointer;
 * the constructor starts them at an empty string and zero.
 */
namespace Impinj.OctaneSdk
{
    public class ProgramUserMemoryParams : ProgramTagMemoryParams
    {
        private string new_user_block;

        public string NewUserBlock
        {
            get => new_user_block;
            set => new_user_block = value;
        }

        private ushort word_pointer;

        public ushort WordPointer
        {
            get => word_pointer;
            set => word_pointer = value;
        }

        public ProgramUserMemoryParams()
        {
            this.NewUserBlock = "";
            this.WordPointer = 0;
         }
    }
}
