/*
 * Each member other than IsEqual is a distinct power of two from 0x1 to 0x400, so several
 * differences combine with bitwise OR. IsEqual is zero, meaning no difference bit is set.
 */
using System;

namespace AMLEngineExtensions
{
    /// <summary>
    /// Result flag for comparer
    /// </summary>
    [Flags]
    public enum CaexObjectComparerResult
    {
        IsEqual = 0x0,
        PathDiff = 0x1,
        InterfaceClassDiff = 0x2,
        AttributeDiff = 0x4,
        AttributeDataTypeDiff = 0x8,
        AttributeUnitDiff = 0x10,
        AttributeCountDiff = 0x20,
        RoleClassDiff = 0x40,
        InterfaceCountDiff = 0x80,
        InternalElementDiff = 0x100,
        InternalElementCountDiff = 0x200,
        AttributeValueDiff = 0x400,
    }
}
