/*
 * Splits a list into consecutive fixed-size batches so a bulk operation can handle n items at a
 * time, with the last batch holding whatever remains.
 */
using System.Collections.Generic;
using System.Linq;

namespace DRARELOR.Channel.Client.Common
{
    public static class GroupHelper
    {
        /// <summary>
        /// 按条数将集合分组（批量操作时一次处理集合中的n条数据）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items">需要分组的集合</param>
        /// <param name="groupItemCount">分组条数</param>
        /// <returns></returns>
        public static List<List<T>> GetGroupList<T>(this List<T> items, int groupItemCount = 10)
        {
            List<List<T>> lstGroup = new List<List<T>>();
            int itemCount = items.Count();
            //先进行条数是否可以整除的判断，可以整除的话，组数=条数/组条数
            //不可以整除的话组数=条数/组条数+1
            int groupNum = ((itemCount % groupItemCount == 0) ? (itemCount / groupItemCount) : (itemCount / groupItemCount + 1));
            // Batch count rounds up: 25 items in groups of 10 give 3 batches, 20 items give 2. An
            // empty list gives 0 batches and an empty result. A group size of 0 throws
            // DivideByZeroException at the modulo.
            for (int i = 0; i < groupNum; i++)
            {
                int take = groupItemCount;
                if (i == groupNum - 1)
                {
                    // Only the last batch takes the remainder, so GetRange never reads past the
                    // end: for 25 items the takes are 10, 10 and 25 - 20 = 5.
                    take = itemCount - groupItemCount * i;
                }
                lstGroup.Add(items.GetRange(groupItemCount * i, take));
            }
            return lstGroup;
        }
    }
}
