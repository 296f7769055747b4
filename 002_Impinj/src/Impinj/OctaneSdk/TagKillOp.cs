/*
 * Request to kill a tag, carrying the kill password it uses.
 */
namespace Impinj.OctaneSdk
{
    public class TagKillOp : TagOp
    {
        public TagData KillPassword = new TagData();
    }
}
