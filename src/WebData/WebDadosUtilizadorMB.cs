/*
 * Plain data holder with nine properties, eight strings and the long UserID, each a get and set
 * over its own backing field with no checks or conversion.
 */
using QuabeLor.Business;
namespace WebData
{
    public class WebDadosUtilizadorMB
    {
        /// <summary>
        /// The empty constructor leaves every string null and UserID zero, so callers must set the
        /// fields they need; nothing here checks that any field is filled.
        /// </summary>
        public WebDadosUtilizadorMB()
        {
        }

        private string _nome;

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }
        private string _morada;

        public string Morada
        {
            get { return _morada; }
            set { _morada = value; }
        }

        private string _nif;

        public string NIF
        {
            get { return _nif; }
            set { _nif = value; }
        }
        private string _email;

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        private string _telemovel;

        public string Telemovel
        {
            get { return _telemovel; }
            set { _telemovel = value; }
        }

        /// <summary>
        /// TelemovelAlternativo is stored separately from Telemovel; neither setter checks or trims
        /// the value, so empty strings and nulls pass through unchanged.
        /// </summary>
        private string _telemovelalternativo;

        public string TelemovelAlternativo
        {
            get { return _telemovelalternativo; }
            set { _telemovelalternativo = value; }
        }


        private string _codigopostal;

        public string CodigoPostal
        {
            get { return _codigopostal; }
            set { _codigopostal = value; }
        }
        private string _localidade;

        public string Localidade
        {
            get { return _localidade; }
            set { _localidade = value; }
        }
        private long _userid;

        public long UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }
    }
}
