/*
 * Holds the outcome of an operation as a success flag and a message. NewOk builds a success with
 * an empty message, and Error builds a failure that carries the caller's text.
 */
namespace QuabeLor.Core
{
    public class Result
    {
        private bool _Ok;
        private string _Message;

        public bool Ok
        {
            get
            {
                return _Ok;
            }

            set
            {
                _Ok = value;
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }

            set
            {
                _Message = value;
            }
        }

        public static Result NewOk()
        {
            Result r = new Result();
            r.Message = "";
            r.Ok = true;
            return r;
        }

        public static Result Error(string message)
        {
            Result r = new Result();
            r.Message = message;
            r.Ok = false;
            return r;
        }
    }
}
