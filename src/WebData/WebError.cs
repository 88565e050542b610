
/*
 * Describes an error for web callers as a message plus a flag marking whether it came from the
 * server. The Get factories build instances, and the one-argument form passes false for that flag.
 * ObjectType always reports ObjectTypes.Error, and its empty setter discards values.
 */
namespace WebData
{
    public class WebError
    {
        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        
        
        private bool _IsServerExeption;
        public bool IsServerExeption
        {
            get { return _IsServerExeption; }
            set { _IsServerExeption = value; }
        }

        /// <summary>
        /// Cria uma nova instancia do objecto Error
        /// </summary>
        public static WebError Get(string Message, bool ServerExeption)
        {
            WebError p = new WebError();
            p.Message = Message;
            p.IsServerExeption = ServerExeption;
            return p;
        }
        /// <summary>
        /// Cria uma nova instancia do objecto Error
        /// </summary>
        public static WebError Get(string Message)
        {
            return Get(Message, false);
        }


        public ObjectTypes ObjectType
        {
            get { return ObjectTypes.Error; }
            set{}
        }
    }
}
