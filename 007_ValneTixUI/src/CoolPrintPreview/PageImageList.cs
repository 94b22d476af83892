/*
 * A plain List<Image> subtype that adds no members beyond its empty constructor.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CoolPrintPreview
{
    internal class PageImageList : List<Image>
    {
        public PageImageList() { }
    }
}
