/*
 * Contract for a web-exposed object that carries a validity flag, error message, type name,
 * ObjectTypes kind and inner value, and can list or look up help for its methods.
 */
using System.Collections.Generic;

namespace WebData.Bases
{
    interface IWebObject
    {
        string ErrorMessage { get; set; }
        List<WebMethodInfo> Help();
        WebMethodInfo MethodHelp(string MethodName);
        bool Valid { get; set; }
        string TypeName { get; set; }
        ObjectTypes ObjectType { get; set; }
        object Internal { get; set; }
    }
}
