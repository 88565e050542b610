using QuabeLor.Types.Enums;

namespace WebData.SIGE.PT.DataObjects
{
    public class RequestTokenResponse
    {

        string _Token;

        public string Token { get => _Token; set => _Token = value; }
    }
}
