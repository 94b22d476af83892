/*
 * Declares a transfer record that points back to the publishable object it was built from, and the
 * interface such objects implement.
 */
using System;

namespace ValneTix.Model.LiveResults
{
    public interface IHLR_DTO
    {
        string Type { get; }
        /// <summary>
        /// A string here, while IPublishable.Guid is a System.Guid.
        /// </summary>
        string Guid { get; }
        string ParentGuid { get; }

        IPublishable SourceObject { get; }

        DateTime? PublishedAt { get; set; }
    }

    public interface IPublishable
    {
        Guid Guid { get; }
        long ID { get; }
        DateTime LastPublish { get; set; }
    }
}
