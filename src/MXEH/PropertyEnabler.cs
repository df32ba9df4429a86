/*
 * Supplies the MicroStation property pane with read-only data for three kinds of element by
 * exposing a schema of three lightweight classes and a presentation filter. GetProperties tests an
 * element against the three kinds in a fixed order and adds an instance of the matching class,
 * whose values come from getter delegates bound when the class is first built. The classes, their
 * categories and the schema are each built lazily on first access and cached in fields, so every
 * caller gets the same objects. FilterProperty uses that cached schema to spot this enabler's
 * instances, hides their Geometry category, and hides any property named Level.
 */
using System;

using Bentley.MicroStation.Interfaces;

using Bentley.Properties;

using Bentley.ECObjects.UI;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;

using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.ElementHandler;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;

using PropertyExtendedType = Bentley.ECObjects.UI.ECPropertyPane.PropertyExtendedType;
using PropertyCategory = Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory;


namespace MXEH
{
    [Bentley.Properties.InstanceOnLoad]
    public partial class PropertyEnabler : BaseElementPropertyEnabler, IECPresentationFilter
    {

        /// <summary>
        /// Holds the first instance that registered itself with the PropertyManager; it is the
        /// object the Instance property hands out.
        /// </summary>
        private static PropertyEnabler s_instance = null;
        /// <summary>
        /// Built on first read of Schema; FilterProperty compares against this same object, so it
        /// must not be replaced once set.
        /// </summary>
        private ECSchema m_schema = null;
        private LightweightClass m_stringInfoClass = null;
        private LightweightClass m_stringClass = null;
        private LightweightClass m_textStruct = null;
        private LightweightClass m_textStringClass = null;
        private LightweightClass m_pointStruct = null;
        private LightweightClass m_pointStringClass = null;
        private IECInstance m_mxCategory = null;
        private IECInstance m_qvaCategory = null;
        private IECInstance m_qveCategory = null;
        private IECInstance m_dataPointsCategory = null;
        private LightweightClass m_qvaInfoClass = null;
        private LightweightClass m_qveInfoClass = null;

        /// <summary>
        /// Only the first object constructed registers as both property enabler and presentation
        /// filter and becomes s_instance; any later construction yields an object the
        /// PropertyManager never calls.
        /// </summary>
        public PropertyEnabler()
            : base("MXProp", "MX Properties")
        {
            if( null == s_instance )
            {
                PropertyManager.Instance.AddElementPropertyEnabler( this );
                PropertyManager.Instance.PropertyFilters.Add( this );
                s_instance = this;
            }
        }

        /// <summary>
        /// Creates the object on first use; the constructor itself stores it in s_instance, so the
        /// assignment here stores the same reference.
        /// </summary>
        public static PropertyEnabler Instance
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new PropertyEnabler();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Pane priorities are expressed as offsets from round bases so related properties stay
        /// adjacent. For example, QVEDatum is 500000 - 20500 = 479500 and QVEModel is 500000, while
        /// QVARestrictionEnd, QVARestrictionStart and QVAIsRestricted come to 459999, 460000 and
        /// 460001. Several members share a value across classes (Location and Points are both
        /// 490000), which C# allows.
        /// </summary>
        public enum SortPriority
        {
            QVEDatum            = 500000 - 20500,
            QVEExaggeration     = 500000 - 20400,
            QVEIsBaseline       = 500000 - 20300,
            QVEIsReversed       = 500000 - 20200,
            QVEOrigin           = 500000 - 20100,
            QVESurfaceName      = 500000 - 20000,
            QVEString           = 500000 - 10000,
            QVEModel            = 500000 - 00000,
            QVARestrictionEnd   = 460000 - 00001,
            QVARestrictionStart = 460000 - 00000,
            QVAIsRestricted     = 460000 + 00001,
            QVASag              = 470000 - 00003,
            QVASummit           = 470000 - 00002,
            QVAExaggeration     = 470000 - 00001,
            QVADatum            = 470000 + 00000,
            QVAOrigin           = 480000 - 00001,
            QVAIsReversed       = 480000 + 00000,
            QVAIsBaseline       = 480000 + 00001,
            QVAString           = 490000 - 00000,
            QVAModel            = 500000 - 00000,
            Rotation            = 480000,
            Location            = 490000,
            PointNum            = 500000,
            Points              = 490000,
            Subreference        = 450000 + 00000,
            FeatureName         = 460000 + 00000,
            FeatureType         = 470000 + 00000,
            DrawingObject       = 480000 + 00000,
            StringName          = 490000 + 00000,
            ModelName           = 500000 + 00000,
            Text                = 470000 + 00000,
            TextSize            = 460000 + 00000,
            Count               = 500000
        }

        /// <summary>
        /// Builds one lightweight property, applies the pane metadata and appends it to
        /// targetClass. Properties therefore appear in the class in call order. Standard int
        /// values, which show the value as a pick list of names, are set only when both arrays are
        /// non-null; if either is null, the property keeps plain values.
        /// </summary>
        private LightweightProperty AddProperty(LightweightClass targetClass, string name, PropertyExtendedType extendedType, SortPriority sortPriority, PropertyCategory category, int index, bool readOnly, IECLightweightType lwType , string[] enumStringArray, int[] enumArray, string dwgName)
        {
            LightweightProperty lwProp = new LightweightProperty(name, lwType, index);

            if (PropertyExtendedType.Unknown != extendedType)
            {
                ECPropertyPane.SetExtendedType(lwProp, extendedType);
            }

            if (null != enumArray && null != enumStringArray)
            {
                ECPropertyPane.SetStandardIntValues(lwProp, true, enumStringArray, enumArray);
            }

            // The label is looked up by key, so a property named ModelName needs a localized
            // string under LABEL_ModelName.
            lwProp.DisplayLabel = MXEHAddIn.GetLocalizedString(string.Format("LABEL_{0}", name));
            ECPropertyPane.SetCategory(lwProp, category);
            ECPropertyPane.SetPriority(lwProp, (int)sortPriority);
            ECPropertyPane.SetDWGPropertyName(lwProp, dwgName);

            lwProp.IsReadOnly = readOnly;
            targetClass.Add(lwProp);

            return lwProp;
        }

        /// <summary>
        /// Same steps as the first overload, except the category is a category instance rather than
        /// a PropertyCategory and there are no enum value arrays; the index comes from
        /// PropertyIndex.
        /// </summary>
        private LightweightProperty AddProperty(LightweightClass targetClass, string name, PropertyExtendedType extendedType, SortPriority sortPriority, IECInstance category, PropertyIndex index, bool readOnly, IECLightweightType lwType, string dwgName)
        {
            LightweightProperty lwProp = new LightweightProperty(name, lwType, index);

            if (PropertyExtendedType.Unknown != extendedType)
            {
                ECPropertyPane.SetExtendedType(lwProp, extendedType);
            }

            lwProp.DisplayLabel = MXEHAddIn.GetLocalizedString(string.Format("LABEL_{0}", name));
            ECPropertyPane.SetCategory(lwProp, category);
            ECPropertyPane.SetPriority(lwProp, (int)sortPriority);
            ECPropertyPane.SetDWGPropertyName(lwProp, dwgName);

            lwProp.IsReadOnly = readOnly;
            targetClass.Add(lwProp);

            return lwProp;
        }

        /// <summary>
        /// Same as the PropertyIndex overload, but takes a QVEPropertyIndex so the MXQVEInfo class
        /// can use its own numbering.
        /// </summary>
        private LightweightProperty AddProperty(LightweightClass targetClass, string name, PropertyExtendedType extendedType, SortPriority sortPriority, IECInstance category, QVEPropertyIndex index, bool readOnly, IECLightweightType lwType, string dwgName)
        {
            LightweightProperty lwProp = new LightweightProperty(name, lwType, index);

            if (PropertyExtendedType.Unknown != extendedType)
            {
                ECPropertyPane.SetExtendedType(lwProp, extendedType);
            }

            lwProp.DisplayLabel = MXEHAddIn.GetLocalizedString(string.Format("LABEL_{0}", name));
            ECPropertyPane.SetCategory(lwProp, category);
            ECPropertyPane.SetPriority(lwProp, (int)sortPriority);
            ECPropertyPane.SetDWGPropertyName(lwProp, dwgName);

            lwProp.IsReadOnly = readOnly;
            targetClass.Add(lwProp);

            return lwProp;
        }

        private void SetStringDelegate(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value)
        {

        }

        /// <summary>
        /// Only the first matching test adds an instance, so an element that has MX info is never
        /// also shown as QVA or QVE. Any exception from the tests or from instance creation is
        /// swallowed, leaving the list as it was. The return value is the same whether or not an
        /// instance was added.
        /// </summary>
        public override Bentley.Properties.PropertyStatus GetProperties(ECInstanceList instanceList, Element mstnElement, PropertyCategory categoryMask)
        {
            try
            {
                if (HasMXInfo(mstnElement))
                {
                    instanceList.Add(StringInfoClass.CreateInstance(mstnElement));
                }
                else if (IsQVA(mstnElement))
                {
                    instanceList.Add(QVAInfoClass.CreateInstance(mstnElement));
                }
                else if (IsQVE(mstnElement))
                {
                    instanceList.Add(QVEInfoClass.CreateInstance(mstnElement));
                }
            }
            catch (System.Exception)
            {
            }

            return PropertyStatus.NoDisplayProperties;
        }

        /// <summary>
        /// Reading this property forces all three lightweight classes to be built, because each is
        /// fetched through its lazy getter before being added.
        /// </summary>
        public override Bentley.ECObjects.Schema.IECSchema Schema
        {
            get
            {
                if (null == m_schema)
                {
                    // The schema is named MXElementSchema, version 1.0, with prefix mxElem.
                    m_schema = new ECSchema("MXElementSchema", 1, 0, "mxElem");
                    m_schema.AddClass(StringInfoClass);
                    m_schema.AddClass(QVAInfoClass);
                    m_schema.AddClass(QVEInfoClass);
                }
                return m_schema;
            }
        }

        /// <summary>
        /// Builds the MXQVAInfo class once. One lightweight type is made for each value kind
        /// (string, point, boolean, double), each bound to a QVA getter with no setter, and every
        /// property of that kind shares it. Properties are distinguished by their PropertyIndex,
        /// which runs 1 to 12 with no repeats in this class.
        /// </summary>
        public LightweightClass QVAInfoClass
        {
            get
            {
                if (null == m_qvaInfoClass)
                {
                    // The second constructor argument is null, so no setter is supplied; this
                    // matches every property here being read-only.
                    LightweightStringType.ValueDelegate getStringDelegate = new LightweightStringType.ValueDelegate(GetQVAString);
                    LightweightStringType stringType = new LightweightStringType(getStringDelegate, null);
                    LightweightDPoint3dType.ValueDelegate getPointDelegate = new LightweightDPoint3dType.ValueDelegate(GetQVAPointDelegate);
                    LightweightDPoint3dType pointType = new LightweightDPoint3dType(getPointDelegate, null);
                    LightweightBooleanType.ValueDelegate getBoolDelegate = new LightweightBooleanType.ValueDelegate(GetQVABoolean);
                    LightweightBooleanType boolType = new LightweightBooleanType(getBoolDelegate, null);
                    LightweightDoubleType.ValueDelegate getDoubleDelegate = new LightweightDoubleType.ValueDelegate(GetQVADouble);
                    LightweightDoubleType doubleType = new LightweightDoubleType(getDoubleDelegate, null);

                    // The class is assigned before its properties are added, so QVACategory, read
                    // inside AddProperty calls, is built during this first access.
                    m_qvaInfoClass = new LightweightClass("MXQVAInfo");

                    //  mxString
                    AddProperty(m_qvaInfoClass, "ModelName",           PropertyExtendedType.Unknown, SortPriority.QVAModel,                   QVACategory, PropertyIndex.ModelName,             true, stringType, "Model Name");
                    // ModelName and StringName reuse the same indices (1 and 2) as in
                    // MXStringInfo, but here they are read through the QVA string getter.
                    AddProperty(m_qvaInfoClass, "StringName",          PropertyExtendedType.Unknown, SortPriority.QVAString,                  QVACategory, PropertyIndex.StringName,            true, stringType, "String Name");

                    //  QVAInfo
                    AddProperty(m_qvaInfoClass, "Origin",              PropertyExtendedType.Unknown, SortPriority.QVAOrigin,                  QVACategory, PropertyIndex.QVAOrigin,             true, pointType, "Origin");
                    // IsRestricted uses index 4 and priority 460001, sitting just above
                    // StartRestriction (460000) and EndRestriction (459999).
                    AddProperty(m_qvaInfoClass, "IsRestricted",        PropertyExtendedType.Unknown, SortPriority.QVAIsRestricted,            QVACategory, PropertyIndex.QVAIsRestricted,       true, boolType, "IsRestricted");
                    AddProperty(m_qvaInfoClass, "IsBaseline",          PropertyExtendedType.Unknown, SortPriority.QVAIsBaseline,              QVACategory, PropertyIndex.QVAIsBaseline,         true, boolType, "IsBaseline");
                    AddProperty(m_qvaInfoClass, "IsReversed",          PropertyExtendedType.Unknown, SortPriority.QVAIsReversed,              QVACategory, PropertyIndex.QVAIsReversed,         true, boolType, "IsReversed");
                    AddProperty(m_qvaInfoClass, "StartRestriction",    PropertyExtendedType.Unknown, SortPriority.QVARestrictionStart,        QVACategory, PropertyIndex.QVARestrictionStart,   true, doubleType, "StartRestriction");
                    AddProperty(m_qvaInfoClass, "EndRestriction",      PropertyExtendedType.Unknown, SortPriority.QVARestrictionEnd,          QVACategory, PropertyIndex.QVARestrictionEnd,     true, doubleType, "EndRestriction");
                    AddProperty(m_qvaInfoClass, "Datum",               PropertyExtendedType.Unknown, SortPriority.QVADatum,                   QVACategory, PropertyIndex.QVADatum,              true, doubleType, "Datum");
                    AddProperty(m_qvaInfoClass, "Exaggeration",        PropertyExtendedType.Unknown, SortPriority.QVAExaggeration,            QVACategory, PropertyIndex.QVAExaggeration,       true, doubleType, "Exaggeration");
                    AddProperty(m_qvaInfoClass, "Summit",              PropertyExtendedType.Unknown, SortPriority.QVASummit,                  QVACategory, PropertyIndex.QVASummit,             true, doubleType, "Summit");
                    AddProperty(m_qvaInfoClass, "Sag",                 PropertyExtendedType.Unknown, SortPriority.QVASag,                     QVACategory, PropertyIndex.QVASag,                true, doubleType, "Sag");
                }

                return m_qvaInfoClass;
            }
        }

        /// <summary>
        /// Builds the MXQVEInfo class once with the same pattern as QVAInfoClass, but uses the QVE
        /// getters, the QVE category and QVEPropertyIndex values 1 to 8, one for each of the eight
        /// properties.
        /// </summary>
        public LightweightClass QVEInfoClass
        {
            get
            {
                if (null == m_qveInfoClass)
                {
                    // Each getter delegate is bound to this object, so the instance that first
                    // builds the class is the one whose methods supply values.
                    LightweightStringType.ValueDelegate getStringDelegate = new LightweightStringType.ValueDelegate(GetQVEString);
                    LightweightStringType stringType = new LightweightStringType(getStringDelegate, null);
                    LightweightDPoint3dType.ValueDelegate getPointDelegate = new LightweightDPoint3dType.ValueDelegate(GetQVEPointDelegate);
                    LightweightDPoint3dType pointType = new LightweightDPoint3dType(getPointDelegate, null);
                    LightweightBooleanType.ValueDelegate getBoolDelegate = new LightweightBooleanType.ValueDelegate(GetQVEBoolean);
                    LightweightBooleanType boolType = new LightweightBooleanType(getBoolDelegate, null);
                    LightweightDoubleType.ValueDelegate getDoubleDelegate = new LightweightDoubleType.ValueDelegate(GetQVEDouble);
                    LightweightDoubleType doubleType = new LightweightDoubleType(getDoubleDelegate, null);

                    m_qveInfoClass = new LightweightClass("MXQVEInfo");

                    //  mxString
                    AddProperty(m_qveInfoClass, "ModelName",        PropertyExtendedType.Unknown, SortPriority.QVEModel,            QVECategory, QVEPropertyIndex.ModelName,    true, stringType, "Model Name");
                    AddProperty(m_qveInfoClass, "StringName",       PropertyExtendedType.Unknown, SortPriority.QVEString,           QVECategory, QVEPropertyIndex.StringName,   true, stringType, "String Name");

                    //  QVEInfo
                    AddProperty(m_qveInfoClass, "SurfaceName",      PropertyExtendedType.Unknown, SortPriority.QVESurfaceName,      QVECategory, QVEPropertyIndex.SurfaceName,  true, stringType, "Surface Name");
                    AddProperty(m_qveInfoClass, "Origin",           PropertyExtendedType.Unknown, SortPriority.QVEOrigin,           QVECategory, QVEPropertyIndex.Origin,       true, pointType, "Origin");
                    AddProperty(m_qveInfoClass, "IsReversed",       PropertyExtendedType.Unknown, SortPriority.QVEIsReversed,       QVECategory, QVEPropertyIndex.IsReversed,   true, boolType, "IsReversed");
                    AddProperty(m_qveInfoClass, "IsBaseline",       PropertyExtendedType.Unknown, SortPriority.QVEIsBaseline,       QVECategory, QVEPropertyIndex.IsBaseline,   true, boolType, "IsBaseline");
                    AddProperty(m_qveInfoClass, "Exaggeration",     PropertyExtendedType.Unknown, SortPriority.QVEExaggeration,     QVECategory, QVEPropertyIndex.Exaggeration, true, doubleType, "Exaggeration");
                    AddProperty(m_qveInfoClass, "Datum",            PropertyExtendedType.Unknown, SortPriority.QVEDatum,            QVECategory, QVEPropertyIndex.Datum,        true, doubleType, "Datum");
                }

                return m_qveInfoClass;
            }
        }

        /// <summary>
        /// Builds the MXStringInfo class once with four read-only string properties, all read
        /// through a single string getter and placed in the MX category.
        /// </summary>
        public LightweightClass StringInfoClass
        {
            get
            {
                if (null == m_stringInfoClass)
                {
                    // Unlike the QVA and QVE getters, the class is created before its type, which
                    // makes no difference because nothing reads m_stringInfoClass until it is
                    // returned.
                    m_stringInfoClass = new LightweightClass("MXStringInfo");

                    LightweightStringType.ValueDelegate getStringDelegate = new LightweightStringType.ValueDelegate(GetMXElmInfoStringDelegate);
                    LightweightStringType stringType = new LightweightStringType(getStringDelegate, null);

                    // These four use PropertyIndex values 1, 2, 3 and 6, which collide with QVA
                    // names of the same value; the indices only need to be unique within one
                    // class.
                    AddProperty(m_stringInfoClass, "ModelName",         PropertyExtendedType.Unknown, SortPriority.ModelName,           MXCategory, PropertyIndex.ModelName,        true, stringType, "Model Name");
                    AddProperty(m_stringInfoClass, "StringName",        PropertyExtendedType.Unknown, SortPriority.StringName,          MXCategory, PropertyIndex.StringName,       true, stringType, "String Name");
                    AddProperty(m_stringInfoClass, "DrawingObject",     PropertyExtendedType.Unknown, SortPriority.DrawingObject,       MXCategory, PropertyIndex.DrawingObject,    true, stringType, "Drawing Object");
                    AddProperty(m_stringInfoClass, "Subreference",      PropertyExtendedType.Unknown, SortPriority.Subreference,        MXCategory, PropertyIndex.Subreference,     true, stringType, "Subreference");
                }

                return m_stringInfoClass;
            }
        }

        /// <summary>
        /// Created on first use; the literal MX serves as both the category name and its display
        /// label, so it is not localized.
        /// </summary>
        private IECInstance MXCategory
        {
            get
            {
                if (null == m_mxCategory)
                {
                    string label = "MX";
                    // Uses the same priority, 300000, as the QVA and QVE categories.
                    m_mxCategory = ECPropertyPane.CreateCategory(label, label, "MX Model file data", 300000, true);
                }
                return m_mxCategory;
            }
        }

        /// <summary>
        /// The display label is localized under LABEL_MXVerticalProfile, while the name MXQVA and
        /// the description stay fixed.
        /// </summary>
        private IECInstance QVACategory
        {
            get
            {
                if( null == m_qvaCategory )
                {
                    m_qvaCategory = ECPropertyPane.CreateCategory("MXQVA", MXEHAddIn.GetLocalizedString("LABEL_MXVerticalProfile"), "MX Vertical Profile Data", 300000, true);
                }
                return m_qvaCategory;
            }
        }

        /// <summary>
        /// The display label is localized under LABEL_MXExistingProfile; the name is MXQVE.
        /// </summary>
        private IECInstance QVECategory
        {
            get
            {
                if( null == m_qveCategory )
                {
                    m_qveCategory = ECPropertyPane.CreateCategory("MXQVE", MXEHAddIn.GetLocalizedString("LABEL_MXExistingProfile"), "MX Existing Profile Data", 300000, true);
                }
                return m_qveCategory;
            }
        }

        /// <summary>
        /// Uses priority 299990 and passes false as the final argument, where the other three
        /// categories pass true.
        /// </summary>
        private IECInstance DataPointsCategory
        {
            get
            {
                if( null == m_dataPointsCategory )
                {
                    // Name DataPoints, label Data Points, description MX String Points.
                    m_dataPointsCategory = ECPropertyPane.CreateCategory("DataPoints", "Data Points", "MX String Points", 299990, false);
                }
                return m_dataPointsCategory;
            }
        }

        /// <summary>
        /// Several names share a value, for example QVASummit and Rotation are both 11, QVASag and
        /// Text are both 12, and Subreference and QVARestrictionEnd are both 6. The numbers only
        /// need to be unique among the properties of a single class.
        /// </summary>
        public enum PropertyIndex
        {
            QVASag            = 12,
            QVASummit         = 11,
            Rotation          = 11,
            QVAExaggeration   = 10,
            Location          = 10,
            QVADatum          = 9,
            PointNum          = 9,
            QVAIsBaseline     = 8,
            Points            = 8,
            QVAIsReversed     = 7,
            QVARestrictionEnd = 6,
            Subreference      = 6,
            QVARestrictionStart   = 5,
            FeatureName       = 5,
            QVAIsRestricted   = 4,
            FeatureType       = 4,
            QVAOrigin         = 3,
            DrawingObject     = 3,
            StringName        = 2,
            ModelName         = 1,
            Text              = 12,
            TextSize          = 13,
            Count             = 7,
        }

        /// <summary>
        /// Separate numbering for MXQVEInfo; the eight values 1 to 8 are all distinct, and
        /// ModelName and StringName match the values they have in PropertyIndex.
        /// </summary>
        public enum QVEPropertyIndex
        {
            Datum           = 8,
            Exaggeration    = 7,
            IsBaseline      = 6,
            IsReversed      = 5,
            SurfaceName     = 3,
            StringName      = 2,
            ModelName       = 1,
            Origin          = 4,
        }

        /// <summary>
        /// The pane calls this for each property it is about to show.
        /// </summary>
        public virtual PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
        {
            bool isMX = false;
            string catName = null;

            // The break leaves only the inner loop, so the outer loop goes on scanning the
            // remaining lists, but isMX can only go from false to true, so the outcome is
            // unchanged.
            foreach (ECInstanceList instList in instanceListSet)
            {
                foreach (IECInstance instance in instList)
                {
                    // This is a reference comparison. It works because Schema always returns the
                    // cached m_schema that the instances' classes were added to.
                    if (instance.ClassDefinition.Schema == this.Schema)
                    {
                        isMX = true;
                        break;
                    }
                }
            }

            if (isMX)
            {
                int count;
                bool isReadOnly;
                // Only the category name is used; count and isReadOnly are read and ignored.
                Bentley.ECObjects.UI.ECPropertyPane.GetCategoryInformation(out catName, out count, out isReadOnly, propertyValue.Property, null);
                // The match is exact and case-sensitive. ForceHide is returned before the Level
                // check is reached.
                if (catName == "Geometry")
                {
                    return PresentationFilterReturnValue.ForceHide;
                }
            }

            string name = propertyValue.Property.Name;

            // This check applies to every property, whether or not the selection holds this
            // enabler's instances. String.Compare here is case-sensitive, so only a property named
            // exactly Level gets Hide, and every other name gets Normal.
            return ((0 == String.Compare("Level", name)) ? PresentationFilterReturnValue.Hide : PresentationFilterReturnValue.Normal);
        }
    }
}
