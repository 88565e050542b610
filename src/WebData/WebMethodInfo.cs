/*
 * Describes a reflected method as plain strings and parameter descriptors for XML output.
 * Assigning Info, directly or through Get, calls Init, which copies the method name and return
 * type name and builds one WebParameter for each parameter of the MethodInfo.
 */
using System.Collections.Generic;
using System.Reflection;

namespace WebData
{
    public class WebMethodInfo
    {
        string _Name;
        string _ReturnType;
        List<WebParameter> _Parameters;

        MethodInfo _Info=null;

        [System.Xml.Serialization.XmlIgnore]
        public MethodInfo Info
        {
            get { return _Info; }
            // A null value throws NullReferenceException inside Init, after _Info has already been
            // set.
            set { Init(value); }
        }

        public void Init(MethodInfo value)
        {
            _Info = value;
            _Name = value.Name;
            _Parameters = GetParList(value);
            // Only the short type name is kept, so a generic List<int> return type becomes List`1,
            // without a namespace or type arguments.
            _ReturnType = value.ReturnType.Name;
        }

        private List<WebParameter> GetParList(MethodInfo value)
        {
            List<WebParameter> Res = new List<WebParameter>();
            ParameterInfo[] List;

            List = value.GetParameters();
            for (int i = 0; i < List.Length; i++)
            {
                WebParameter Val = new WebParameter();
                Val.ParInfo = List[i];
                Res.Add(Val);
            }

            return Res;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public List<WebParameter> Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }

        public string ReturnType
        {
            get { return _ReturnType; }
            set { _ReturnType = value; }
        }

        public static WebMethodInfo Get(MethodInfo value)
        {
            return new WebMethodInfo { Info = value };
        }
    }
}
