/*
 * Holds the outcome of a web data call: a success flag with its inverse NotOk, a message, and an
 * untyped Dados payload. Static factories build error results from text, a format string or an
 * exception. They also build success results with or without data, and copy a QuabeLor.Result
 * field by field.
 */
using System;
using QuabeLor.Sige3.Business;

namespace WebData
{
    public class WebDSResult
    {
        private bool _Ok;

        public bool Ok
        {
            get { return _Ok; }
            set { _Ok = value; }
        }

        public bool NotOk
        {
            get { return !this._Ok; }
        }

        private string _Message;

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        private Object _dados;
        public Object Dados
        {
            get { return _dados; }
            set { _dados=value ;}
        }

        public static WebDSResult Error(string message)
        {
            return new WebDSResult{ Ok= false, Message = message };
        }

        public static WebDSResult Error(string format,params Object[] values)
        {
            // Uses string.Format, so a placeholder such as {1} with only one value throws
            // FormatException instead of returning a result.
            return Error(string.Format(format, values));
        }

        public static WebDSResult NewOk()
        {
            // Success results set Message to an empty string rather than leaving it null.
            return new WebDSResult{Ok=true,Message=""};
        }

        public static WebDSResult NewOk(object dados)
        {
            return new WebDSResult { Ok = true, Dados =dados, Message = "" };
        }

        public static WebDSResult Error(Exception ex)
        {
            // ex.ToString() includes the exception type and stack trace, not just ex.Message.
            return Error(ex.ToString());
        }


        public static WebDSResult NewOk(object dados,string msg)
        {
            return new WebDSResult { Ok = true, Dados = dados, Message = msg };
        }

        public static WebDSResult FromResult(QuabeLor.Result res)
        {
             return new WebDSResult { Ok=res.Ok, Dados=res.Dados, Message=res.Message};
        }

        
    }
}
