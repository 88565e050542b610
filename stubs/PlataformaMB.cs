// Stand-in for the Multibanco payment platform (billing), which cannot be reached from here. It
// answers unpaid: only a test's own call marks a payment as done.
using System;
using System.Collections.Generic;
using QuabeLor.Business.Utilizadores.MB;

namespace QuabeLor.PlataformaMB
{
    public class PlataformaCarregamento
    {
        public static Result VerificaCallback(string operationID)
        {
            throw new NotImplementedException();
        }

        public static void EnviaTodosDocumentos()
        {
            throw new NotImplementedException();
        }

        public static void RegistaDocumento(string operationID, string documento)
        {
            throw new NotImplementedException();
        }

        public static Result GetListaMovimentosByUser(long utilizadorID)
        {
            throw new NotImplementedException();
        }

        public static Result AlteraDadosUtilizador(ReferenciaUtilizador referencia, string nome, string morada, string localidade, string codigoPostal, string nif, string email, string telemovel, string telemovelAlternativo, long utilizadorID)
        {
            throw new NotImplementedException();
        }

        public static Result RegistarUtilizador(string nome, string morada, string localidade, string codigoPostal, string nif, string email, long utilizadorID)
        {
            throw new NotImplementedException();
        }

        public static Result GetTaxa(string valor, int tipo)
        {
            throw new NotImplementedException();
        }

        public static Result CarregarUtilizadorNow(ReferenciaUtilizador referencia, decimal valor)
        {
            throw new NotImplementedException();
        }

        public static Result CarregarUtilizador(ReferenciaUtilizador referencia, decimal valor, string tipo)
        {
            throw new NotImplementedException();
        }
    }

    public class CallBackResponse
    {
        public string OperationID { get; set; }

        public string Chave { get; set; }

        public decimal Valor { get; set; }
    }

    public class MovimentosResponse
    {
        public DateTime Data { get; set; }

        public string FacturadoURL { get; set; }

        public decimal valor { get; set; }

        public decimal Taxa { get; set; }
    }

    public class MovimentosResponseList : List<MovimentosResponse>
    {
    }

    public class PedidoReferenciaResponse
    {
        public string Entidade { get; set; }

        public string Referencia { get; set; }
    }

    public class CarregamentoPagamentoResponse
    {
        public string Url { get; set; }
    }
}
