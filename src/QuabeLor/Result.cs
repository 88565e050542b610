/*
 * Carries the outcome of an operation: an Ok flag, a Message that starts empty rather than null,
 * and a payload. Result and WebResult build through static factories, Result<T> only through its
 * setters, and ActionResult<T> through its own NewOk and Error.
 */
namespace QuabeLor
{
    public class Result
    {
        private bool _Ok;
        private string _Message = "";
        private object _Dados;

        public bool Ok
        {
            get { return _Ok; }
            set { _Ok = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public object Dados
        {
            get { return _Dados; }
            set { _Dados = value; }
        }

        public static Result NewOk()
        {
            // Message stays empty and Dados null.
            return new Result { Ok = true };
        }

        public static Result NewOk(object dados)
        {
            return new Result { Ok = true, Dados = dados };
        }

        public static Result Error(string message)
        {
            return new Result { Ok = false, Message = message };
        }
    }

    public class Result<T>
    {
        private bool _Ok;
        private string _Message = "";
        /// <summary>
        /// Unset, Value is default(T): null for reference types, 0 for numbers.
        /// </summary>
        private T _Value;

        public bool Ok
        {
            get { return _Ok; }
            set { _Ok = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public T Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }

    /// <summary>
    /// A Result as the web objects answer it.
    /// </summary>
    public class WebResult : Result
    {
        /// <summary>
        /// new hides the Result factories so that WebResult.NewOk and WebResult.Error return a
        /// WebResult; called through Result, they still build a plain Result.
        /// </summary>
        public static new WebResult NewOk()
        {
            return new WebResult { Ok = true };
        }

        public static new WebResult NewOk(object dados)
        {
            return new WebResult { Ok = true, Dados = dados };
        }

        /// <summary>
        /// The only factory here that sets both a payload and a Message on success.
        /// </summary>
        public static WebResult NewOk(object dados, string message)
        {
            return new WebResult { Ok = true, Dados = dados, Message = message };
        }

        public static new WebResult Error(string message)
        {
            return new WebResult { Ok = false, Message = message };
        }

        public static WebResult Error(System.Exception ex)
        {
            // Keeps only ex.Message, dropping the exception type and stack trace; a null ex throws
            // NullReferenceException.
            return Error(ex.Message);
        }
    }

    public class ActionResult<T>
    {
        /// <summary>
        /// Named IsOk here, unlike Ok in Result, so code reading one shape can't read the other by
        /// the same name.
        /// </summary>
        private bool _IsOk;
        private string _Message = "";
        private T _Value;

        public bool IsOk
        {
            get { return _IsOk; }
            set { _IsOk = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public T Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public static ActionResult<T> NewOk(T value)
        {
            return new ActionResult<T> { IsOk = true, Value = value };
        }

        public static ActionResult<T> Error(string message)
        {
            return new ActionResult<T> { IsOk = false, Message = message };
        }
    }
}
