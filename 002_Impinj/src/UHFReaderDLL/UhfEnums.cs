/*
 * Integer codes for the reader's read and search modes. The values are set explicitly because they
 * are not contiguous: search modes skip 4, and the AutoSet read modes start at 1000 and skip 1001.
 */
namespace UHFReaderDLL
{
    /// <summary>
    /// 读卡模式。UhfReader 按数值转换为 ReaderMode，所以每个值与 ReaderMode 的同名模式相同。
    /// </summary>
    public enum uhfReadMode
    {
        Max_Throughput = 0,
        Hybrid = 1,
        Dense_Reader_M4 = 2,
        Dense_Reader_M8 = 3,
        Max_Miller = 4,
        Dense_Reader_M4_Two = 5,
        /// <summary>
        /// From here on the members are AutoSet codes. An added member must keep its numeric value,
        /// not just its position.
        /// </summary>
        AutoSet_Dense_Reader = 1000,
        AutoSet_Dense_Reader_Deep_Scan = 1002,
        AutoSet_Static_Fast = 1003,
        AutoSet_Static_DRM = 1004,
        AutoSet_Custom = 1005,
    }

    /// <summary>
    /// 寻卡模式。UhfReader 按数值转换为 SearchMode，所以每个值与 SearchMode 的同名模式相同。
    /// </summary>
    public enum uhfSerchMode
    {
        Reader_Selected = 0,
        Single_Target_Inventory = 1,
        Dual_Target_Inventory = 2,
        Tag_Focus = 3,
        Single_Target_Reset = 5,
        Dual_Target_BtoA_Select = 6,
    }
}
