/*
 * Read-only record pairing a feed item type with its FeedEvent and a priority, all fixed by the
 * constructor.
 */
using System;
using ValneTix.Api.v1;

namespace NorroRel
{
    public class ItemInfo
    {
        public ItemInfo(FeedItemType type, FeedEvent fev, Priority priority)
        {
            Type = type;
            FeedEvent = fev;
            Priority = priority;
        }

        public FeedItemType Type { get; private set; }
        public FeedEvent FeedEvent { get; private set; }
        public Priority Priority { get; private set; }
    }
}
