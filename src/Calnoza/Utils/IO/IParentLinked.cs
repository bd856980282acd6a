/*
 * Exposes a settable Owner object that links an instance to its owner.
 */
using System;
using System.Xml.Serialization;

namespace Calnoza.Utils.IO
{
    public interface IParentLinked
    {
        Object Owner { get; set; }
    }
}
