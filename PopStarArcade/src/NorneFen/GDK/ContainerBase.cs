/*
 * Declares two memberless generic subclasses of ValueContainerEnum<T>, limited to comparable,
 * convertible, formattable struct types such as enums.
 */
using System;
using UnityEngine;

namespace NorneFen.GDK
{
    public class OptionContainerBase<T> : ValueContainerEnum<T>
        where T : struct, IComparable, IConvertible, IFormattable
    {
        public OptionContainerBase()
        {
        }
    }

    /// <summary>
    /// Its shape matches OptionContainerBase, so only the type name separates the two.
    /// </summary>
    public class StatContainerBase<T> : ValueContainerEnum<T>
        where T : struct, IComparable, IConvertible, IFormattable
    {
        public StatContainerBase()
        {
        }
    }
}
