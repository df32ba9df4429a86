// Stand-in for the CAD host: the property manager with its enablers and presentation filters, and
// the property pane that it builds for an element.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Properties
{
    /// <summary>
    /// The host creates one object of each class so marked when it loads the add-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InstanceOnLoadAttribute : Attribute
    {
    }

    public enum PropertyStatus
    {
        Success,
        NoDisplayProperties
    }

    /// <summary>
    /// Adds instances of its schema's classes to an element's properties.
    /// </summary>
    public abstract class BaseElementPropertyEnabler
    {
        protected BaseElementPropertyEnabler(string name, string label)
        {
            Name = name;
            Label = label;
        }

        public string Name { get; }
        public string Label { get; }
        public abstract IECSchema Schema { get; }

        public abstract PropertyStatus GetProperties(ECInstanceList instanceList, Element element, ECPropertyPane.PropertyCategory categoryMask);
    }

    public class PropertyManager
    {
        private List<BaseElementPropertyEnabler> m_enablers = new List<BaseElementPropertyEnabler>();
        private List<IECSchema> m_schemas = new List<IECSchema>();

        public static PropertyManager Instance { get; } = new PropertyManager();

        public List<IECPresentationFilter> PropertyFilters { get; } = new List<IECPresentationFilter>();

        /// <summary>
        /// The host reads the enabler's schema as it registers it.
        /// </summary>
        public void AddElementPropertyEnabler(BaseElementPropertyEnabler enabler)
        {
            m_schemas.Add(enabler.Schema);
            m_enablers.Add(enabler);
        }

        /// <summary>
        /// The element's pane: the host's own properties and every enabler's, less those that a
        /// filter hides, by category label, higher priority first.
        /// </summary>
        public List<(string Label, List<IECPropertyValue> Values)> GetPane(Element element)
        {
            ECInstanceListSet instanceListSet = new ECInstanceListSet();
            instanceListSet.Add(GetHostProperties(element));
            foreach (BaseElementPropertyEnabler enabler in m_enablers)
            {
                ECInstanceList instanceList = new ECInstanceList();
                enabler.GetProperties(instanceList, element, ECPropertyPane.PropertyCategory.All);
                instanceListSet.Add(instanceList);
            }

            return instanceListSet.SelectMany(instanceList => instanceList).SelectMany(instance => instance)
                .Where(value => IsShown(value, instanceListSet))
                .GroupBy(value => value.Property.Category.Name)
                .OrderByDescending(category => category.First().Property.Category.Priority)
                .Select(category => (category.First().Property.Category.Label, category.OrderByDescending(value => value.Property.Priority).ToList()))
                .ToList();
        }

        private bool IsShown(IECPropertyValue value, ECInstanceListSet instanceListSet)
        {
            foreach (IECPresentationFilter filter in PropertyFilters)
            {
                if (PresentationFilterReturnValue.Normal != filter.FilterProperty("PropertyPane", null, null, value.Property.Category.Name, null, value, instanceListSet))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The General category holds the element's level and lock flag, the Geometry category its
        /// points.
        /// </summary>
        private static ECInstanceList GetHostProperties(Element element)
        {
            IECInstance general = ECPropertyPane.CreateCategory("General", "General", "Element", 400000, true);
            IECInstance geometry = ECPropertyPane.CreateCategory("Geometry", "Geometry", "Element geometry", 200000, true);

            LightweightClass generalClass = new LightweightClass("General");
            generalClass.Add(CreateProperty("Level", new LightweightStringType((data, index) => ((Element)data).Level, null), general, 2, null));
            generalClass.Add(CreateProperty("Locked", new LightweightBooleanType((data, index) => ((Element)data).IsLocked, null), general, 1, null));

            LightweightClass geometryClass = new LightweightClass("Geometry");
            LightweightDPoint3dType pointType = new LightweightDPoint3dType((data, index) => ((Element)data).Points[(int)index], null);
            for (int i = 0; i < element.Points.Count; i++)
            {
                geometryClass.Add(CreateProperty(String.Format("Point {0}", i + 1), pointType, geometry, -i, i));
            }

            return new ECInstanceList { generalClass.CreateInstance(element), geometryClass.CreateInstance(element) };
        }

        private static LightweightProperty CreateProperty(string name, IECLightweightType type, IECInstance category, int priority, object index)
        {
            LightweightProperty property = new LightweightProperty(name, type, index);
            ECPropertyPane.SetCategory(property, category);
            ECPropertyPane.SetPriority(property, priority);
            property.IsReadOnly = true;
            return property;
        }
    }
}
