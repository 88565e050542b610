/*
 * Serves as the base class for single web items. It carries a Valid flag and an ErrorMessage,
 * reflection help and a type name. It also holds an Internal object that wraps the underlying
 * business object through the overridable SetInternal hook. Members marked XmlIgnore stay out of
 * XML output.
 */
using System.Collections.Generic;
using System.Linq;
using WebData.Bases;
using System.Reflection;
using System.Xml.Serialization;

namespace WebData
{
    public class WebBase : IWebObject
    {
        private bool _Valid = true;
        private string _ErrorMessage; 

        [XmlIgnore]
        public bool Valid
        {
            get
            {
                return _Valid;
            }
            set
            {
                _Valid = value;
            }
        }

        [XmlIgnore]
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            // Any assignment, even null or empty, marks the object invalid; Valid must be set back
            // to true separately.
            set
            {
                _Valid = false;
                _ErrorMessage = value;
            }
        }

        public WebMethodInfo MethodHelp(string MethodName)
        {
            var mi = this.GetType().GetMethods().FirstOrDefault(m => m.Name == MethodName);
            // Unlike Help, this wraps the MethodInfo directly instead of calling
            // WebMethodInfo.Get.
            return new WebMethodInfo(){Info = mi};
        }

        public List<WebMethodInfo> Help()
        {
            List<WebMethodInfo> lstHelp = new List<WebMethodInfo>();
            var methods = this.GetType().GetMethods();
            for (int i = 0; i < methods.Length; i++)
            {
                lstHelp.Add(WebMethodInfo.Get(methods[i]));
            }
            return lstHelp;

        }

        [XmlIgnore]
        public string TypeName
        {
            get { return GetType().Name;}
            set
            {
                
            }
        }

        [XmlIgnore]
        public ObjectTypes ObjectType
        {
            get { return ObjectTypes.Item; }
            set {}
        }

        [XmlIgnore]
        public object Internal { get {return _Internal;} set {_Internal = SetInternal(value);} }

        /// <summary>
        /// Override to convert or check the value before it is stored; the base returns it
        /// unchanged.
        /// </summary>
        protected virtual object SetInternal(object obj)
        {
            return obj;
        }
        
        private object _Internal;
        
    }
}
