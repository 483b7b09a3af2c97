/*
 * Names the five kinds of cell value; default(CellValueType) is String.
 */
extern alias adxmso;

using System;
using System.Xml.XPath;

namespace ObroVik.AddIns.OpenXml
{
    internal enum CellValueType
    {
        String,
        Number,
        DateTime,
        Boolean,
        Error,
    }
}
