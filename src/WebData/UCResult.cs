/*
 * Plain property holders: RootObject pairs a UCResult (href, uid, message) with an error string,
 * and App holds an application's url, description, name and label.
 */
using Newtonsoft.Json;
using QuabeLor;

namespace WebData
{
    public class App
    {
        public string url { get; set; }

        public string description { get; set; }

        public string app_name { get; set; }

        public string label { get; set; }
    }

    public class UCResult
    {
        public string href { get; set; }

        public string uid { get; set; }

        public string message { get; set; }
    }

    public class RootObject
    {
        public UCResult result { get; set; }

        public string error { get; set; }

    }
}
