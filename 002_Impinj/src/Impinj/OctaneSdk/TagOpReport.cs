/*
 * Collects the results of tag operations and enumerates them as an untyped sequence.
 */
namespace Impinj.OctaneSdk
{
    using System.Collections;
    using System.Collections.Generic;

    public class TagOpReport : IEnumerable
    {
        public List<TagOpResult> Results = new List<TagOpResult>();

        /// <summary>
        /// Enumerates the Results list directly, so foreach yields TagOpResult items as object.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this.Results.GetEnumerator();
        }
    }
}
