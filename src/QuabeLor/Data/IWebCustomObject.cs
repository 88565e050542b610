using System;

namespace QuabeLor.Data
{
    /// <summary>
    /// A web object that is not a row wrapper: it names its own type and its list.
    /// </summary>
    public interface IWebCustomObject
    {
        object GetListInstance();
        Type GetMyType { get; }
    }
}
