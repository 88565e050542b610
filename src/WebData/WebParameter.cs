/*
 * Exposes a reflected parameter's name and short type name for XML output, read live from ParInfo;
 * while ParInfo is unset, reading Name or Type throws NullReferenceException.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace WebData
{
    public class WebParameter
    {
        string _Type;
        string _Name;
        ParameterInfo _ParInfo;

        [XmlIgnore]
        public ParameterInfo ParInfo
        {
            get { return _ParInfo; }
            set { _ParInfo = value; }
        }

        public string Name
        {
            get { return _ParInfo.Name; }
            set { _Name = value; }
        }

        public string Type
        {
            get { return _ParInfo.ParameterType.Name; }
            set { _Type = value; }
        }
    }
}
