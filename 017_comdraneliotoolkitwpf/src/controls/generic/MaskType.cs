/*
 * Three mask kinds for input: any text, integers, or decimals.
 */
using System;

namespace com.dranelio.toolkit.wpf.controls.generic
{
    public enum MaskType
    {
        Any,
        Integer,
        Decimal
    }
}
