/*
 * Delegate for a function of one double, with an extra data object.
 */
using System;

namespace Calnoza.Utils
{
    public delegate double FunctionOfX(double x, Object dataBlock);
}
