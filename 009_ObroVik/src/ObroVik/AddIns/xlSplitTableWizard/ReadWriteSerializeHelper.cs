using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ObroVik.AddIns.xlSplitTableWizard
{
  /// <summary>
  /// Provides methods for reading/writing to/from existing file
  /// </summary>
  [ComVisible(false)]
  public class ReadWriteSerializeHelper
  {
    internal static void     SaveToFile(string filePath, bool overwrite, object sender) 
    {
      // Without overwrite an existing file is not deleted, and the StreamWriter below throws an
      // IOException rather than replace its content.
      if (File.Exists(filePath) & overwrite)
        File.Delete(filePath);
      var ns = new XmlSerializerNamespaces();
      // An empty prefix and namespace keep the xsi and xsd declarations out of the root element.
      ns.Add(string.Empty, string.Empty);
      var serializer = new XmlSerializer(sender.GetType());
      using (System.IO.TextWriter writer = new StreamWriter(new FileStream(filePath, FileMode.CreateNew)))
      {
        serializer.Serialize(writer, sender, ns);
      }
    }

    internal static Object GetFromFile(string filePath, Type type)
    {
      // A missing file yields a new default instance of the type instead of an error.
      if (!File.Exists(filePath))
        return Activator.CreateInstance(type);

      var serializer = new XmlSerializer(type);
      var file = new StreamReader(filePath);
      try
      {
        return serializer.Deserialize(file);
      }
      finally
      {
        file.Close();
      }
    }
      
    public static void CheckForDeserializationCallbacks(object deserializedObject)
    {
      if (deserializedObject == null)
        return;

      if (deserializedObject is System.Runtime.Serialization.IDeserializationCallback deserializationCallback)
        deserializationCallback.OnDeserialization(deserializedObject);

      // The walk goes through every public property without index parameters not marked XmlIgnore,
      // except a value type's property of its own type; a cycle among such properties would recurse
      // without end.
      foreach (var prop in deserializedObject.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
        .Where(prop => !Attribute.IsDefined(prop, typeof(XmlIgnoreAttribute)) && prop.GetIndexParameters().Length == 0))
      {
        // Collections are walked item by item, so each element gets its own callback check.
        if (prop.PropertyType.GetInterface(typeof(System.Collections.Generic.IEnumerable<>).FullName) != null)
        {
          if (prop.GetValue(deserializedObject, null) is System.Collections.IEnumerable collection)
            foreach (var item in collection)
              CheckForDeserializationCallbacks(item);
        }
        else if (!(prop.PropertyType.IsValueType && prop.PropertyType == deserializedObject.GetType()))
          CheckForDeserializationCallbacks(prop.GetValue(deserializedObject, null));
      }
    }
  
    public static object GetFromString(string xmlData, Type type)
    {
      var serializer = new XmlSerializer(type);
      object result;
      using (TextReader reader = new StringReader(xmlData))
      {
        result = serializer.Deserialize(reader);
      }
      return result;
    }
  }
}
