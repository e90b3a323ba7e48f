/*
 * Shapes a FAQ entry: a FaqItem links one FaqQuestion, one FaqAnswer and a list of FaqImage
 * entries, each with its own Guid id. Images carry their data as a string with alt text.
 */
using System;
using System.Collections.Generic;

namespace QuanoLin.Data.Models
{
    public class FaqAnswer
    {
        public Guid Id { get; set; }
        public string Content { get; set; }


    }
    public class FaqImage
    {
        public Guid Id { get; set; }
        public string ImageData { get; set; }
        public string AltText { get; set; }
    }
    public class FaqItem
    {
        public Guid Id { get; set; }
        public FaqQuestion Question { get; set; }
        public FaqAnswer Answer { get; set; }
        public List<FaqImage> Images { get; set; }
    }
    public class FaqQuestion
    {
        public Guid Id { get; set; }
        public string Content { get; set; }


    }

}
