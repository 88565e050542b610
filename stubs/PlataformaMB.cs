// Stand-in for the Multibanco payment platform (billing), which cannot be reached from here. It
// keeps its operations in a JSON file beside the database file and answers unpaid: a payment is
// done only when a test marks it with MarcarPago. A membership it registers is the user's
// ReferenciaUtilizador row, its reference worked out from the user's ID.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using QuabeLor.Business.Utilizadores.MB;
using QuabeLor.Sige3.Business;

namespace QuabeLor.PlataformaMB
{
    public class PlataformaCarregamento
    {
        /// <summary>
        /// The platform's own Multibanco entity number.
        /// </summary>
        public const string Entidade = "21800";

        private class Operacao
        {
            public string OperationID { get; set; }
            public string Chave { get; set; }
            public long UtilizadorID { get; set; }
            public decimal Valor { get; set; }
            public decimal Taxa { get; set; }
            public int Tipo { get; set; }
            public DateTime Data { get; set; }
            public bool Pago { get; set; }
            public string Documento { get; set; }
        }

        private static readonly object _Lock = new object();

        private static string Ficheiro
        {
            get { return Sige3AppBase.Database.Ficheiro + ".plataformamb.json"; }
        }

        private static List<Operacao> Ler()
        {
            return File.Exists(Ficheiro) ? JsonConvert.DeserializeObject<List<Operacao>>(File.ReadAllText(Ficheiro)) : new List<Operacao>();
        }

        private static T Alterar<T>(Func<List<Operacao>, T> alteracao)
        {
            lock (_Lock)
            {
                List<Operacao> ops = Ler();
                T r = alteracao(ops);
                File.WriteAllText(Ficheiro, JsonConvert.SerializeObject(ops));
                return r;
            }
        }

        private static Operacao NovaOperacao(ReferenciaUtilizador referencia, decimal valor, int tipo)
        {
            return Alterar(ops =>
            {
                Operacao op = new Operacao
                {
                    OperationID = "OP" + (ops.Count + 1),
                    Chave = QuabeLor.Business.Licences.Licenca.SYSID + "_USER_" + referencia.refUtilizador,
                    UtilizadorID = referencia.refUtilizador,
                    Valor = valor,
                    Taxa = Taxa(valor, tipo),
                    Tipo = tipo,
                    Data = Sige3AppBase.Now
                };
                ops.Add(op);
                return op;
            });
        }

        /// <summary>
        /// The fee: 1.5 % (at least 0.25) by reference, 2.5 % by card, 1 % by MB WAY.
        /// </summary>
        private static decimal Taxa(decimal valor, int tipo)
        {
            switch (tipo)
            {
                case 1: return Math.Max(0.25m, Math.Round(valor * 0.015m, 2));
                case 4: return Math.Round(valor * 0.025m, 2);
                default: return Math.Round(valor * 0.01m, 2);
            }
        }

        /// <summary>
        /// Marks an operation paid, as the bank would; only tests call it.
        /// </summary>
        internal static void MarcarPago(string operationID)
        {
            Alterar(ops => ops.Find(o => o.OperationID == operationID).Pago = true);
        }

        /// <summary>
        /// The paid operation with its key (the ID of the system that asked for it, USER, the
        /// user's ID); an error for an unknown or unpaid one.
        /// </summary>
        public static Result VerificaCallback(string operationID)
        {
            Operacao op = Ler().Find(o => o.OperationID == operationID);
            if (op == null) return Result.Error("Operação desconhecida.");
            if (!op.Pago) return Result.Error("Operação por pagar.");
            return Result.NewOk(new CallBackResponse { OperationID = op.OperationID, Chave = op.Chave, Valor = op.Valor });
        }

        /// <summary>
        /// Nothing is waiting: every document is registered as it is made.
        /// </summary>
        public static void EnviaTodosDocumentos()
        {
        }

        public static void RegistaDocumento(string operationID, string documento)
        {
            Alterar(ops =>
            {
                ops.FindAll(o => o.OperationID == operationID).ForEach(o => o.Documento = documento);
                return ops.Count;
            });
        }

        public static Result GetListaMovimentosByUser(long utilizadorID)
        {
            MovimentosResponseList lst = new MovimentosResponseList();
            foreach (Operacao op in Ler().FindAll(o => o.UtilizadorID == utilizadorID))
                lst.Add(new MovimentosResponse { Data = op.Data, valor = op.Valor, Taxa = op.Taxa, FacturadoURL = op.Documento });
            return Result.NewOk(lst);
        }

        public static Result AlteraDadosUtilizador(ReferenciaUtilizador referencia, string nome, string morada, string localidade, string codigoPostal, string nif, string email, string telemovel, string telemovelAlternativo, long utilizadorID)
        {
            referencia.NomeCliente = nome;
            referencia.MoradaCliente = morada;
            referencia.LocalidadeCliente = localidade;
            referencia.CodigoPostal = codigoPostal;
            referencia.NIFCliente = nif;
            referencia.EmailCliente = email;
            referencia.Telemovel = telemovel;
            referencia.TelemovelAlternativo = telemovelAlternativo;
            return referencia.Update() ? Result.NewOk() : Result.Error(referencia.ErrorMsg());
        }

        /// <summary>
        /// A year's membership with the user's reference: its ID in seven digits and two check
        /// digits (97 less its remainder by 97).
        /// </summary>
        public static Result RegistarUtilizador(string nome, string morada, string localidade, string codigoPostal, string nif, string email, long utilizadorID)
        {
            string numero = utilizadorID.ToString("0000000");
            ReferenciaUtilizador r = new ReferenciaUtilizador(Sige3AppBase.Database)
            {
                refUtilizador = utilizadorID, Entidade = Entidade, Referencia = numero + (97 - utilizadorID % 97).ToString("00"), Activa = 1,
                DataInicio = Sige3AppBase.Now, DataLimite = Sige3AppBase.Now.AddYears(1), MontanteMinimo = 1, MontanteMaximo = 999.99m,
                NomeCliente = nome, MoradaCliente = morada, LocalidadeCliente = localidade, CodigoPostal = codigoPostal, NIFCliente = nif, EmailCliente = email
            };
            return r.Insert() > 0 ? Result.NewOk(r.Referencia) : Result.Error(r.ErrorMsg());
        }

        public static Result GetTaxa(string valor, int tipo)
        {
            decimal v;
            if (!decimal.TryParse(valor, NumberStyles.Number, CultureInfo.CurrentCulture, out v)) return Result.Error("Valor inválido.");
            return Result.NewOk(Taxa(v, tipo));
        }

        /// <summary>
        /// A payment reference for this amount, to pay at an ATM.
        /// </summary>
        public static Result CarregarUtilizadorNow(ReferenciaUtilizador referencia, decimal valor)
        {
            if (valor < referencia.MontanteMinimo || valor > referencia.MontanteMaximo) return Result.Error("Valor fora dos limites da adesão.");
            Operacao op = NovaOperacao(referencia, valor, 1);
            return Result.NewOk(new PedidoReferenciaResponse { Entidade = referencia.Entidade, Referencia = referencia.Referencia + op.OperationID.Substring(2) });
        }

        /// <summary>
        /// A card payment (the page to pay on) or, with tipo "4", an MB WAY request.
        /// </summary>
        public static Result CarregarUtilizador(ReferenciaUtilizador referencia, decimal valor, string tipo)
        {
            if (valor < referencia.MontanteMinimo || valor > referencia.MontanteMaximo) return Result.Error("Valor fora dos limites da adesão.");
            Operacao op = NovaOperacao(referencia, valor, tipo == "4" ? 5 : 4);
            if (tipo == "4") return Result.NewOk();
            return Result.NewOk(new CarregamentoPagamentoResponse { Url = "https://pagamentos.invalid/" + op.OperationID });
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
