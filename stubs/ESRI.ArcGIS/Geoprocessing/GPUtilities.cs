// Stand-in for ArcObjects (ESRI.ArcGIS.Geoprocessing, IGPUtilities): unpacking/packing parameter values and
// the internal validation the GP framework does before a tool's own checks. Validation messages come one per
// parameter, in parameter order (empty when the parameter is fine).
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geoprocessing
{
    public interface IGPUtilities
    {
        IGPValue UnpackGPValue(object param);
        void PackGPValue(IGPValue value, IGPParameter param);
        IGPMessages InternalValidate(IArray paramInfo, IArray paramValues, bool updateValues, bool allowChanges, IGPEnvironmentManager envMgr);
    }

    public class GPUtilitiesClass : IGPUtilities
    {
        public IGPValue UnpackGPValue(object param)
        {
            return ((GPParameterClass)param).Value;
        }

        public void PackGPValue(IGPValue value, IGPParameter param)
        {
            ((GPParameterClass)param).Value = value;
        }

        /// <summary>
        /// paramInfo, updateValues, allowChanges and envMgr are ignored, and only empty required
        /// values and coded-value domains are checked, whereas the GP framework's validation also
        /// checks things such as whether input datasets exist.
        /// </summary>
        public IGPMessages InternalValidate(IArray paramInfo, IArray paramValues, bool updateValues, bool allowChanges, IGPEnvironmentManager envMgr)
        {
            var messages = new GPMessagesClass();
            for (int i = 0; i < paramValues.Count; i++)
            {
                var param = (GPParameterClass)paramValues.get_Element(i);
                var value = param.Value;
                var domain = param.Domain as GPCodedValueDomainClass;
                bool empty = value == null || value.IsEmpty();
                messages.Add(esriGPMessageType.esriGPMessageTypeEmpty, 0, "");
                if (!param.Enabled || param.ParameterType == esriGPParameterType.esriGPParameterTypeDerived)
                    continue;
                if (param.ParameterType == esriGPParameterType.esriGPParameterTypeRequired && empty)
                    messages.ReplaceError(i, 735, "Value is required");
                else if (domain != null && !empty && !domain.Contains(value))
                    messages.ReplaceError(i, 800, "The value is not a member of " + domain.CodeNames + ".");
            }
            return messages;
        }
    }
}
