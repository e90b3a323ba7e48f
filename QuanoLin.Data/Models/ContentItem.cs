/*
 * Models keyed content that holds a list of texts, one for each locale, and each text keeps its
 * own archived versions. Every ContentItemText defaults to locale en and starts with an empty
 * History list. Each ContentItemHistory entry holds a past Content and Markdown pair together with
 * the time it was archived.
 */
using System;
using System.Collections.Generic;

namespace QuanoLin.Data.Models
{
    public class ContentItem
    {
        public Guid Id { get; set; }
        public Guid ClientId { get; set; }
        public string Key { get; set; }
        public string Description { get; set; }
        public List<ContentItemText> ContentItemText { get; set; }
        public DateTimeOffset DateUpdated { get; set; }
        public DateTimeOffset DateCreated { get; set; }

    }
    
    public class ContentItemHistory
    {
        public Guid Id { get; set; }
        public string Content { get; set; }
        public string Markdown { get; set; }
        public DateTimeOffset DateArchived { get; set; }
    }
    
    public class ContentItemText
    {
        public Guid Id { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// Defaults to en, so a text created without a locale counts as English.
        /// </summary>
        public string Locale { get; set; } = "en";
        public string Markdown { get; set; }
        public DateTimeOffset DateCreated { get; set; }
        public DateTimeOffset DateUpdated { get; set; }
        public List<ContentItemHistory> History { get; set; } = new List<ContentItemHistory>();
    }
}
