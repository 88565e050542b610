namespace QuabeLor.Business.Pos
{
    /// <summary>
    /// The outcome of a point-of-sale operation: the ID it made, or the error.
    /// </summary>
    public class PosSessionResult
    {
        private long _ID;
        private string _ErrorMsg = "";

        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value ?? ""; }
        }

        public bool IsOk()
        {
            return _ErrorMsg.Length == 0;
        }

        public string GetErrorMsg()
        {
            return _ErrorMsg;
        }
    }
}
