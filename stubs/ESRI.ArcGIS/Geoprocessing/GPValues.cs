// Stand-in for ArcObjects (ESRI.ArcGIS.Geoprocessing, boolean and string GP values, their data types, coded-value domains).
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geoprocessing
{
    public interface IGPBoolean
    {
        bool Value { get; set; }
    }

    public class GPBooleanClass : IGPBoolean, IGPValue
    {
        public bool Value { get; set; }

        public bool IsEmpty()
        {
            return false;
        }

        public string GetAsText()
        {
            return Value ? "true" : "false";
        }

        public void SetAsText(string text)
        {
            Value = string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }
    }

    public class GPBooleanTypeClass : IGPDataType
    {
        public IGPValue CreateValue(string text)
        {
            IGPValue value = new GPBooleanClass();
            value.SetAsText(text);
            return value;
        }
    }

    public class GPBooleanType : GPBooleanTypeClass
    {
    }

    public interface IGPString
    {
        string Value { set; }
    }

    public class GPStringClass : IGPString, IGPValue
    {
        public string Value { get; set; }

        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(Value);
        }

        public string GetAsText()
        {
            return Value ?? "";
        }

        public void SetAsText(string text)
        {
            Value = text;
        }
    }

    public class GPStringTypeClass : IGPDataType
    {
        public IGPValue CreateValue(string text)
        {
            return new GPStringClass { Value = text };
        }
    }

    public interface IGPCodedValueDomain
    {
        void AddCode(IGPValue value, string code);
    }

    public class GPCodedValueDomainClass : IGPCodedValueDomain, IGPDomain
    {
        private readonly List<KeyValuePair<IGPValue, string>> _codes = new List<KeyValuePair<IGPValue, string>>();

        public void AddCode(IGPValue value, string code)
        {
            _codes.Add(new KeyValuePair<IGPValue, string>(value, code));
        }

        internal bool Contains(IGPValue value)
        {
            return _codes.Any(c => c.Key.GetAsText() == value.GetAsText());
        }

        internal string CodeNames
        {
            get { return string.Join(" | ", _codes.Select(c => c.Value)); }
        }
    }
}
