// Stand-in for the CAD host: EC schemas, classes, instances and property values, the lightweight
// classes whose values are read through getter delegates, and what the property pane keeps on a
// property.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

namespace Bentley.ECObjects.Schema
{
    public interface IECSchema
    {
    }

    public interface IECClass
    {
        IECSchema Schema { get; }
    }

    public class ECSchema : IECSchema
    {
        public ECSchema(string name, int majorVersion, int minorVersion, string prefix)
        {
        }

        /// <summary>
        /// The class names this schema as its own from then on.
        /// </summary>
        public void AddClass(LightweightClass ecClass)
        {
            ecClass.Schema = this;
        }
    }
}

namespace Bentley.ECObjects.Instance
{
    /// <summary>
    /// An instance of a class; enumerating it gives its property values.
    /// </summary>
    public interface IECInstance : IEnumerable<IECPropertyValue>
    {
        IECClass ClassDefinition { get; }
    }

    public interface IECPropertyValue
    {
        LightweightProperty Property { get; }
        object Value { get; }
    }

    public class ECInstanceList : List<IECInstance>
    {
    }

    public class ECInstanceListSet : List<ECInstanceList>
    {
    }
}

namespace Bentley.ECObjects.Lightweight
{
    public interface IECLightweightType
    {
        object GetValue(object instanceData, object propertyData);
    }

    /// <summary>
    /// A value type whose values are read through one getter, given the instance's data and the
    /// property's own data.
    /// </summary>
    public class LightweightType<T> : IECLightweightType
    {
        public delegate T ValueDelegate(object instanceData, object propertyData);
        public delegate void SetValueDelegate(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, T value);

        private ValueDelegate m_getter;

        public LightweightType(ValueDelegate getter, SetValueDelegate setter)
        {
            m_getter = getter;
        }

        public object GetValue(object instanceData, object propertyData)
        {
            return m_getter(instanceData, propertyData);
        }
    }

    public class LightweightStringType : LightweightType<string>
    {
        public LightweightStringType(ValueDelegate getter, SetValueDelegate setter) : base(getter, setter)
        {
        }
    }

    public class LightweightBooleanType : LightweightType<bool>
    {
        public LightweightBooleanType(ValueDelegate getter, SetValueDelegate setter) : base(getter, setter)
        {
        }
    }

    public class LightweightDoubleType : LightweightType<double>
    {
        public LightweightDoubleType(ValueDelegate getter, SetValueDelegate setter) : base(getter, setter)
        {
        }
    }

    public class LightweightDPoint3dType : LightweightType<Bentley.Geometry.DPoint3d>
    {
        public LightweightDPoint3dType(ValueDelegate getter, SetValueDelegate setter) : base(getter, setter)
        {
        }
    }

    public class LightweightProperty
    {
        public LightweightProperty(string name, IECLightweightType type, object propertyData)
        {
            Name = name;
            DisplayLabel = name;
            Type = type;
            PropertyData = propertyData;
        }

        public string Name { get; }
        public string DisplayLabel { get; set; }
        public bool IsReadOnly { get; set; }
        internal IECLightweightType Type { get; }
        internal object PropertyData { get; }

        // What the property pane keeps on the property.
        internal ECPropertyPane.Category Category { get; set; }
        internal int Priority { get; set; }
        internal string DWGName { get; set; }
        internal ECPropertyPane.PropertyExtendedType ExtendedType { get; set; }
        internal string[] StandardValueNames { get; set; }
        internal int[] StandardValues { get; set; }
    }

    public class LightweightClass : IECClass
    {
        private List<LightweightProperty> m_properties = new List<LightweightProperty>();

        public LightweightClass(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public IECSchema Schema { get; internal set; }

        public void Add(LightweightProperty property)
        {
            m_properties.Add(property);
        }

        /// <summary>
        /// Each value of the instance is read through its property's type with this data.
        /// </summary>
        public IECInstance CreateInstance(object data)
        {
            return new LightweightInstance(this, data);
        }

        private class LightweightInstance : IECInstance
        {
            private LightweightClass m_class;
            private object m_data;

            public LightweightInstance(LightweightClass ecClass, object data)
            {
                m_class = ecClass;
                m_data = data;
            }

            public IECClass ClassDefinition
            {
                get { return m_class; }
            }

            public IEnumerator<IECPropertyValue> GetEnumerator()
            {
                foreach (LightweightProperty property in m_class.m_properties)
                {
                    yield return new PropertyValue(property, property.Type.GetValue(m_data, property.PropertyData));
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        private class PropertyValue : IECPropertyValue
        {
            public PropertyValue(LightweightProperty property, object value)
            {
                Property = property;
                Value = value;
            }

            public LightweightProperty Property { get; }
            public object Value { get; }
        }
    }
}

namespace Bentley.ECObjects.UI
{
    public enum PresentationFilterReturnValue
    {
        Normal,
        Hide,
        ForceHide
    }

    /// <summary>
    /// Asked by the pane about every property value it would show.
    /// </summary>
    public interface IECPresentationFilter
    {
        PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet);
    }

    public static class ECPropertyPane
    {
        public enum PropertyExtendedType
        {
            Unknown
        }

        public enum PropertyCategory
        {
            All
        }

        private static LightweightClass s_categoryClass = new LightweightClass("PropertyCategory");

        public static void SetExtendedType(LightweightProperty property, PropertyExtendedType extendedType)
        {
            property.ExtendedType = extendedType;
        }

        public static void SetStandardIntValues(LightweightProperty property, bool isStrict, string[] names, int[] values)
        {
            property.StandardValueNames = names;
            property.StandardValues = values;
        }

        public static void SetCategory(LightweightProperty property, PropertyCategory category)
        {
            property.Category = new Category(category.ToString(), category.ToString(), null, 0, true);
        }

        public static void SetCategory(LightweightProperty property, IECInstance category)
        {
            property.Category = (Category)category;
        }

        public static void SetPriority(LightweightProperty property, int priority)
        {
            property.Priority = priority;
        }

        public static void SetDWGPropertyName(LightweightProperty property, string dwgName)
        {
            property.DWGName = dwgName;
        }

        public static IECInstance CreateCategory(string name, string label, string description, int priority, bool expand)
        {
            return new Category(name, label, description, priority, expand);
        }

        /// <summary>
        /// Gives back the name, priority and expand flag of the property's category.
        /// </summary>
        public static void GetCategoryInformation(out string name, out int priority, out bool expand, LightweightProperty property, object context)
        {
            name = property.Category.Name;
            priority = property.Category.Priority;
            expand = property.Category.Expand;
        }

        internal class Category : IECInstance
        {
            public Category(string name, string label, string description, int priority, bool expand)
            {
                Name = name;
                Label = label;
                Description = description;
                Priority = priority;
                Expand = expand;
            }

            public string Name { get; }
            public string Label { get; }
            public string Description { get; }
            public int Priority { get; }
            public bool Expand { get; }

            public IECClass ClassDefinition
            {
                get { return s_categoryClass; }
            }

            public IEnumerator<IECPropertyValue> GetEnumerator()
            {
                return Enumerable.Empty<IECPropertyValue>().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
