/*
 * Supplies the values that the property pane shows for MX elements. GetMXInfo asks the registered
 * civil handlers for an element's model and string name, and the getter delegates read every other
 * value from the records kept in the element's AppData. The boxed propertyData each getter
 * receives is the property's index enum, which picks the field to return. The QVA and QVE getters
 * use their record without a null check, so they need an element that carries that record, which
 * IsQVA and IsQVE test for.
 */
using System;

using Bentley.Civil.MX;
using Bentley.Geometry;
using Bentley.Internal.MicroStation.Elements;

namespace MXEH
{
    public partial class PropertyEnabler
    {
        /// <summary>
        /// Asks each registered handler for the element's model and string name, and is false
        /// while none answers.
        /// </summary>
        internal static bool GetMXInfo(Element element, out string model, out string stringName)
        {
            // The outs are cleared first so that a false return with no handler list leaves both
            // null.
            model = null;
            stringName = null;
            if (null == CivilHandlerManager.Handlers)
            {
                return false;
            }
            // Handlers are asked in list order; the first one that returns true supplies the
            // names, and the rest are not asked.
            foreach (ICivilHandler handler in CivilHandlerManager.Handlers)
            {
                if (handler.GetMXInfo(element.Handle, out model, out stringName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the answer matters here; the names are discarded.
        /// </summary>
        private bool HasMXInfo(Element element)
        {
            string model, stringName;
            return GetMXInfo(element, out model, out stringName);
        }

        private bool IsQVA(Element element)
        {
            // Get gives the first record of that type in AppData, or null, so this is true
            // whenever at least one QVA record is present.
            return null != MXRecord.Get<QVARecord>(element);
        }

        private bool IsQVE(Element element)
        {
            return null != MXRecord.Get<QVERecord>(element);
        }

        /// <summary>
        /// The model and string name come from the handler, the rest from the string record.
        /// </summary>
        private string GetMXElmInfoStringDelegate(object instanceData, object propertyData)
        {
            Element element = (Element)instanceData;
            string model, stringName;
            // Model and string name come from the handlers, so they read null when no handler
            // answers, even where the element carries an MXStringRecord with those names.
            switch ((PropertyIndex)propertyData)
            {
                case PropertyIndex.ModelName:
                    GetMXInfo(element, out model, out stringName);
                    return model;
                case PropertyIndex.StringName:
                    GetMXInfo(element, out model, out stringName);
                    return stringName;
                // The null-conditional gives null for an element without a string record, rather
                // than throwing.
                case PropertyIndex.DrawingObject:
                    return MXRecord.Get<MXStringRecord>(element)?.DrawingObject;
                default:
                    // Every index other than the three above falls here, so it reads the
                    // subreference.
                    return MXRecord.Get<MXStringRecord>(element)?.Subreference;
            }
        }

        private string GetQVAString(object instanceData, object propertyData)
        {
            // QVA names come from the record's own MXString, not from the handlers; without a
            // QVARecord this throws a NullReferenceException.
            MXString mxString = MXRecord.Get<QVARecord>((Element)instanceData).MXString;
            // Every index other than ModelName gives the string name.
            return PropertyIndex.ModelName == (PropertyIndex)propertyData ? mxString.ModelName : mxString.StringName;
        }

        private DPoint3d GetQVAPointDelegate(object instanceData, object propertyData)
        {
            return MXRecord.Get<QVARecord>((Element)instanceData).QVAInfo.Origin;
        }

        private bool GetQVABoolean(object instanceData, object propertyData)
        {
            QVAInfo info = MXRecord.Get<QVARecord>((Element)instanceData).QVAInfo;
            switch ((PropertyIndex)propertyData)
            {
                case PropertyIndex.QVAIsRestricted:
                    return info.IsRestricted;
                case PropertyIndex.QVAIsBaseline:
                    return info.IsBaseline;
                default:
                    // Every index other than restricted and baseline gives IsReversed.
                    return info.IsReversed;
            }
        }

        private double GetQVADouble(object instanceData, object propertyData)
        {
            QVAInfo info = MXRecord.Get<QVARecord>((Element)instanceData).QVAInfo;
            switch ((PropertyIndex)propertyData)
            {
                case PropertyIndex.QVARestrictionStart:
                    return info.StartRestriction;
                case PropertyIndex.QVARestrictionEnd:
                    return info.EndRestriction;
                case PropertyIndex.QVADatum:
                    return info.Datum;
                case PropertyIndex.QVAExaggeration:
                    return info.Exaggeration;
                case PropertyIndex.QVASummit:
                    return info.Summit;
                default:
                    // Every index not named above gives Sag.
                    return info.Sag;
            }
        }

        private string GetQVEString(object instanceData, object propertyData)
        {
            QVERecord record = MXRecord.Get<QVERecord>((Element)instanceData);
            // QVE properties carry QVEPropertyIndex values, not PropertyIndex values.
            switch ((QVEPropertyIndex)propertyData)
            {
                case QVEPropertyIndex.ModelName:
                    return record.MXString.ModelName;
                case QVEPropertyIndex.StringName:
                    return record.MXString.StringName;
                default:
                    // Every other index gives the surface name.
                    return record.QVEInfo.SurfaceName;
            }
        }

        private DPoint3d GetQVEPointDelegate(object instanceData, object propertyData)
        {
            return MXRecord.Get<QVERecord>((Element)instanceData).QVEInfo.Origin;
        }

        private bool GetQVEBoolean(object instanceData, object propertyData)
        {
            QVEInfo info = MXRecord.Get<QVERecord>((Element)instanceData).QVEInfo;
            // Every index other than IsReversed gives IsBaseline.
            return QVEPropertyIndex.IsReversed == (QVEPropertyIndex)propertyData ? info.IsReversed : info.IsBaseline;
        }

        private double GetQVEDouble(object instanceData, object propertyData)
        {
            QVEInfo info = MXRecord.Get<QVERecord>((Element)instanceData).QVEInfo;
            // Every index other than Exaggeration gives Datum.
            return QVEPropertyIndex.Exaggeration == (QVEPropertyIndex)propertyData ? info.Exaggeration : info.Datum;
        }
    }
}
