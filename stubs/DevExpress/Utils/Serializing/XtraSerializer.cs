// Stand-in for DevExpress (DevExpress.Utils.Serializing): saves and restores the properties marked
// [XtraSerializableProperty] of an object (and of the items of its marked collections) as XML.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace DevExpress.Utils.Serializing
{
    /// <summary>
    /// This stub has only three members, while DevExpress's enumeration also has others, such as
    /// Content.
    /// </summary>
    public enum XtraSerializationVisibility { Visible, Collection, Hidden }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
        public XtraSerializablePropertyAttribute() { }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) { Visibility = visibility; }
        public XtraSerializationVisibility Visibility { get; } = XtraSerializationVisibility.Visible;
    }

    /// <summary>
    /// An owner whose collections are rebuilt on restore: it is asked for each saved item
    /// (its saved values come with it) and returns the object to restore into.
    /// </summary>
    public interface IXtraSupportDeserializeCollectionItem
    {
        /// <summary>
        /// This stub has one method that takes an index and the raw item element, while
        /// DevExpress's interface passes an XtraItemEventArgs and also has SetIndexCollectionItem.
        /// </summary>
        object CreateCollectionItem(string propertyName, int index, XElement itemValues);
    }

    public abstract class XtraSerializer
    {
        public bool SerializeObject(object obj, string path, string appName)
        {
            using (Stream stream = File.Create(path))
                return SerializeObject(obj, stream, appName);
        }
        public abstract bool SerializeObject(object obj, Stream stream, string appName);

        public void DeserializeObject(object obj, string path, string appName)
        {
            using (Stream stream = File.OpenRead(path))
                DeserializeObject(obj, stream, appName);
        }
        public abstract void DeserializeObject(object obj, Stream stream, string appName);
    }

    public class XmlXtraSerializer : XtraSerializer
    {
        public override bool SerializeObject(object obj, Stream stream, string appName)
        {
            XElement root = new XElement("XtraSerializer", new XAttribute("application", appName ?? string.Empty));
            WriteProperties(obj, root);
            new XDocument(root).Save(stream);
            return true;
        }

        public override void DeserializeObject(object obj, Stream stream, string appName)
        {
            XElement root = XDocument.Load(stream).Root;
            if (root == null || root.Name != "XtraSerializer")
                throw new InvalidDataException("Not a layout file.");
            ReadProperties(obj, root);
        }

        static void WriteProperties(object obj, XElement target)
        {
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                XtraSerializablePropertyAttribute attribute = property.GetCustomAttribute<XtraSerializablePropertyAttribute>();
                if (attribute == null || attribute.Visibility == XtraSerializationVisibility.Hidden || property.GetIndexParameters().Length > 0) continue;
                object value = property.GetValue(obj);
                if (attribute.Visibility == XtraSerializationVisibility.Collection)
                {
                    XElement list = new XElement("Collection", new XAttribute("name", property.Name));
                    if (value is IEnumerable items)
                        foreach (object item in items)
                        {
                            XElement element = new XElement("Item");
                            WriteProperties(item, element);
                            list.Add(element);
                        }
                    target.Add(list);
                }
                else
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                    target.Add(new XElement("Property", new XAttribute("name", property.Name),
                        value == null ? null : converter.ConvertToInvariantString(value)));
                }
            }
        }

        static void ReadProperties(object obj, XElement source)
        {
            Type type = obj.GetType();
            foreach (XElement element in source.Elements())
            {
                string name = (string)element.Attribute("name");
                PropertyInfo property = name == null ? null : type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property == null) continue;
                if (element.Name == "Collection")
                {
                    IList existing = property.GetValue(obj) as IList;
                    int index = 0;
                    foreach (XElement itemElement in element.Elements("Item"))
                    {
                        object item = obj is IXtraSupportDeserializeCollectionItem owner
                            ? owner.CreateCollectionItem(property.Name, index, itemElement)
                            : existing != null && index < existing.Count ? existing[index] : null;
                        if (item != null) ReadProperties(item, itemElement);
                        index++;
                    }
                }
                else if (property.CanWrite)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                    property.SetValue(obj, element.IsEmpty ? null : converter.ConvertFromInvariantString(element.Value));
                }
            }
        }

        /// <summary>The saved value of a property inside an item element, or null.</summary>
        public static string GetSavedValue(XElement itemValues, string propertyName)
        {
            foreach (XElement element in itemValues.Elements("Property"))
                if ((string)element.Attribute("name") == propertyName) return element.Value;
            return null;
        }
    }
}
