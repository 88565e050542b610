/*
 * Carries a single token string, which is what SecurityController.GetRequestToken returns to
 * WebEntidadeSenha.
 */
namespace WebData.SIGE.PT.DataObjects
{
    public class RequestTokenResponse
    {
        private string _Token;
        public string Token
        {
            get
            {
                return _Token;
            }
            set
            {
                _Token = value;
            }
        }
    }
}
