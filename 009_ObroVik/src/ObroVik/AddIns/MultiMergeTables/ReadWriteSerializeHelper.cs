/*
 * Wraps XmlSerializer to save an object to a file and to read one back from a file or a string. It
 * also walks a deserialized object graph to run IDeserializationCallback hooks. Saving builds the
 * serializer from the object's runtime type and reading builds it from the given type, so both
 * sides must agree on the type. The callback walk visits only public instance properties; public
 * fields are not visited.
 */
using System;
using System.Collections.Generic;
using ObroVik.AddIns.Controllers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing;
using Color = System.Drawing.Color;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using ObroVik.AddIns.XL;
using Clipboard = System.Windows.Forms.Clipboard;
using DataObject = System.Windows.Forms.DataObject;
using Environment=System.Environment;
using Excel = Microsoft.Office.Interop.Excel;
using Missing = System.Type;


namespace ObroVik.AddIns.MultiMergeTables
{
[ComVisible(false)]   
public class ReadWriteSerializeHelper
{
    /// <summary>
    /// The bitwise &amp; evaluates both sides, so File.Exists always runs. When overwrite is
    /// false, an existing file is kept and the StreamWriter throws an IOException rather than
    /// replace it.
    /// </summary>
    internal static void SaveToFile(string filePath, bool overwrite, object sender)
    {
        if (File.Exists(filePath) & overwrite)
            File.Delete(filePath);


        // An empty prefix mapped to an empty namespace keeps XmlSerializer from writing the
        // default xsi and xsd declarations on the root element.
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        ns.Add("", "");

        System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(sender.GetType());
        using (TextWriter tw = new StreamWriter(new FileStream(filePath, FileMode.CreateNew)))
        {
            xs.Serialize(tw, sender, ns);
        }
    }



    internal static object GetFromFile(string filePath, Type type)
    {
        // A missing file is not an error: a fresh instance from the type's parameterless
        // constructor is returned instead.
        if (!File.Exists(filePath))
            return Activator.CreateInstance(type);

        XmlSerializer serializer = new XmlSerializer(type);

        StreamReader reader = new StreamReader(filePath);
        try
        {
            return serializer.Deserialize(reader);
        }
        finally
        {
            // The reader is closed even when Deserialize throws, so the file is not held open.
            reader.Close();                
        }
        
    }


    public static void CheckForDeserializationCallbacks(object deserializedObject)
    {
        if (deserializedObject == null)
            return;

        IDeserializationCallback callback = deserializedObject as IDeserializationCallback;
        if (callback != null)
        {
            callback.OnDeserialization(deserializedObject);
        }

        // Value types have no reference members to walk, which also ends the recursion for boxed
        // elements.
        if (deserializedObject is ValueType)
            return;

        // iterate over public, non-ignored properties
        foreach (var prop in deserializedObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(prop => !Attribute.IsDefined(prop, typeof(XmlIgnoreAttribute))))
        {
            // Any property whose type implements IEnumerable<T> is walked item by item. A string
            // property counts too, so "ab" yields the chars 'a' and 'b', and the value-type check
            // stops each one.
            if (prop.PropertyType.GetInterface(typeof(IEnumerable<>).FullName) != null)
            {
                if (prop.GetValue(deserializedObject) is System.Collections.IEnumerable enumerable)
                {
                    foreach (object obj in enumerable)
                    {
                        CheckForDeserializationCallbacks(obj);
                    }
                }
            }
            else
            {
                // Other properties are walked recursively; a null value returns at once.
                CheckForDeserializationCallbacks(prop.GetValue(deserializedObject, null));
            }
        }
    }
    public static object GetFromString(string xmlData, Type type)
    {
        XmlSerializer serializer = new XmlSerializer(type);

        object res;
        using (TextReader tr = new StringReader(xmlData))
        {
            res = serializer.Deserialize(tr);
        }
        return res;
    }

    public ReadWriteSerializeHelper()
    {
    }
 
}

}
