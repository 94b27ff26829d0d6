/*
 * Numeric codes 1 to 7 that label a JSON node as an array, a class, or a typed value.
 */
#pragma warning disable 660, 661

using System;
using UnityEngine;

namespace SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,
    }
}
