/*
 * Attribute that tags a property with a field width, a number of decimal digits and a sort
 * position for building records.
 */
using System;

namespace JalriNo.PrisaVia.Dto
{
    public class CobolParsingDataAttribute : Attribute
    {
        public CobolParsingDataAttribute()
        {
            Len = 0;
            DecimalLen = 0;
        }
        public int Len { get; set; }
        public int DecimalLen { get; set; }
        public int OrderValue { get; set; }
    }
}
