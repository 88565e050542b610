/*
 * Carries a typed result for web callers: Value holds the payload, Ok says whether the call
 * succeeded, and ErrorMessage holds text. The three static factories set these fields together so
 * callers don't have to assemble them by hand.
 */
namespace WebData.Bases
{
    public class WebResult<T> : WebBase
    {
        private T _Value;

        public T Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        private bool _Ok;

        public bool Ok
        {
            get { return _Ok; }
            set { _Ok = value; }
        }


        private string _ErrorMessage;

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        /// <summary>
        /// Value is left at default(T), so callers must check Ok before reading it.
        /// </summary>
        public static WebResult<T> NewErro(string message)
        {
            return new WebResult<T> {ErrorMessage = message, Ok = false};
        }

        public static WebResult<T> NewOk(T value)
        {
            return new WebResult<T> {Value = value, Ok = true};
        }

        /// <summary>
        /// Ok is true even though ErrorMessage is filled, so callers should test Ok rather than
        /// whether ErrorMessage is null.
        /// </summary>
        public static WebResult<T> NewOkWithMessage(T value,string message)
        {
            return new WebResult<T> { Value = value, ErrorMessage = message, Ok = true };
        }
    }
}
