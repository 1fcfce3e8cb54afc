/*
 * Marks a property for Util's binary Read and Write, placed by Order.
 */
namespace Pritatro
{
    using System;

    [AttributeUsage(System.AttributeTargets.Property)]
    public class StructField : Attribute
    {
        public UInt16 Order { get; set; }
        public StructField() { }
    }
}
