/*
 * Helpers for XML persistence. SaveToFile writes an object with its runtime type's XmlSerializer,
 * and GetFromFile and GetFromString read one back. CheckForDeserializationCallbacks then walks the
 * result to run IDeserializationCallback hooks, which XmlSerializer itself does not call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ObroVik.AddIns.XLCombineRows.Classes;

[ComVisible(false)]
public class ReadWriteSerializeHelper
{
    internal static void SaveToFile(string filePath, bool overwrite, object sender)
    {
        // Uses a non-short-circuit AND. When overwrite is false, an existing file is kept and the
        // writer below throws an IOException rather than replace it.
        if (File.Exists(filePath) & overwrite) File.Delete(filePath);

        // Mapping the empty prefix to the empty namespace keeps the xsi and xsd namespace
        // declarations out of the root element.
        var ns = new XmlSerializerNamespaces();
        ns.Add("", "");
        var x = new XmlSerializer(sender.GetType());
        // CreateNew fails when the file still exists, which only happens when overwrite is false.
        using (TextWriter writer = new StreamWriter(new FileStream(filePath, FileMode.CreateNew)))
        {
            x.Serialize(writer, sender, ns);
        }
    }

    internal static object GetFromFile(string filePath, Type type)
    {
        // A missing file yields a fresh instance from the type's parameterless constructor instead
        // of an error.
        if (!File.Exists(filePath))
        {
            return Activator.CreateInstance(type);
        }
        else
        {
            XmlSerializer x = new XmlSerializer(type);
            StreamReader reader = new StreamReader(filePath);
            try
            {
                return x.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }
        }
    }

    /// <summary>
    /// Recurses depth-first over public instance properties and calls OnDeserialization on every
    /// object that implements the interface. A null stops the walk, and for enumerable properties
    /// each element is visited instead of the collection itself.
    /// </summary>
    public static void CheckForDeserializationCallbacks(object deserializedObject)
    {
        if (deserializedObject == null)
            return;

        if (deserializedObject is IDeserializationCallback callback)
            callback.OnDeserialization(deserializedObject);

        var props = deserializedObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                .Where(prop => !Attribute.IsDefined(prop, typeof(XmlIgnoreAttribute)))
                                .Where(prop => !(prop.PropertyType.IsValueType && prop.PropertyType == prop.DeclaringType));
        foreach (var prop in props)
        {
            if (prop.PropertyType.GetInterface(typeof(IEnumerable<>).FullName) != null)
            {
                if (prop.GetValue(deserializedObject, null) is IEnumerable items)
                {
                    foreach (var Item in items)
                        CheckForDeserializationCallbacks(Item);
                }
            }
            else
                CheckForDeserializationCallbacks(prop.GetValue(deserializedObject, null));
        }
    }

    public static object GetFromString(string xmlData, Type type)
    {
        var x = new XmlSerializer(type);
        using (TextReader reader = new StringReader(xmlData))
        {
            return x.Deserialize(reader);
        }
    }
}
