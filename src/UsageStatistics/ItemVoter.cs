/*
 * Tallies votes per item in a list of item and count pairs, each written as XML attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    /// <summary>
    /// Counts the votes each item gets.
    /// </summary>
    public class ItemVoter : List<ItemVoter.Vote>
    {
        public void AddOrUpdate(string item)
        {
            // The == match is ordinal and case-sensitive; a new item is added at count 0, so its
            // first vote leaves it at 1.
            Vote vote = Find(v => v.Item == item);
            if (vote == null)
                Add(vote = new Vote { Item = item });
            vote.Count++;
        }

        public class Vote
        {
            [XmlAttribute]
            public string Item { get; set; }
            [XmlAttribute]
            public int Count { get; set; }
        }
    }
}
