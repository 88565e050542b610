/*
 * Cancels one unit of a meal booking at the point of sale and gives its price back. The first
 * overload picks the booking's own rule, or else the agenda's default rule, and checks its
 * cancelling time before handing off to the second overload with no further check. The second
 * overload may check the booking's rule itself. Then, inside a transaction that may be its own, it
 * raises the cancelled count and saves it. When the booking was paid from an account and has a
 * non-zero price, it also issues a document and moves the negated price on that account.
 */
using System;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Types.Enums;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>
    /// The point of sale's meal operations.
    /// </summary>
    public class Pos_Refeicoes
    {
        /// <summary>
        /// Cancels one unit of the booking within the cancelling time of its rule (or the agenda's
        /// default rule).
        /// </summary>
        public static RefeicaoAnulacaoResult Cancelar(bool startTrans, QuabeLor.Business.Produtos.Refeicoes.Refeicao refeicao, RefeicaoAgenda agenda)
        {
            // A null booking, or one with no units left (Saldo zero or less), fails here before
            // any rule is read.
            if (refeicao == null || refeicao.Saldo <= 0) return RefeicaoAnulacaoResult.MarcacoesInsuficientes();
            // Without a rule of its own and without an agenda, regra is null and the booking can
            // be cancelled at any time.
            RefeicaoRegra regra = RefeicaoRegra.GetBy(refeicao) ?? (agenda == null ? null : agenda.GetRegraDefault());
            if (regra != null)
            {
                RefeicaoAnulacaoResult prazo = regra.GetBusiness().CanCancel(refeicao.Data);
                if (!prazo.IsOk()) return prazo;
            }
            return Cancelar(startTrans, refeicao, false);
        }

        /// <summary>
        /// Cancels one unit of the booking and gives its price back to the account that paid it;
        /// verificaPrazo checks the time limits of the booking's rule.
        /// </summary>
        public static RefeicaoAnulacaoResult Cancelar(bool startTrans, QuabeLor.Business.Produtos.Refeicoes.Refeicao refeicao, bool verificaPrazo)
        {
            if (refeicao == null || refeicao.Saldo <= 0) return RefeicaoAnulacaoResult.MarcacoesInsuficientes();
            if (verificaPrazo)
            {
                RefeicaoRegra regra = RefeicaoRegra.GetBy(refeicao);
                if (regra != null && !regra.GetBusiness().CanCancel(refeicao.Data).IsOk()) return regra.GetBusiness().CanCancel(refeicao.Data);
            }
            Database db = refeicao.Database;
            // The paying account comes from the document line of the booking's marcação; with no
            // line, conta stays null and the unit is cancelled without a refund.
            DocumentoLinha linha = refeicao.GetMarcacao().DocumentoLinha;
            UtilizadorConta conta = linha == null ? null : linha.Documento.Conta;
            db.StartTransactionIfStartedByMe(startTrans);
            try
            {
                // This is raised before Update so the saved row carries the new count; the catch
                // undoes it in memory if any later step throws.
                refeicao.Anuladas++;
                if (!refeicao.Update()) throw new InvalidOperationException(refeicao.ErrorMsg());
                if (conta != null && refeicao.Preco != 0)
                {
                    Produto produto = Produto.GetByID(refeicao.refProduto);
                    Documento doc = Documento.Emitir(db, QuabeLor.Business.MioApplication.SIGE.Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.Refeicoes), Sige3AppBase.Now,
                        "Anulação " + (produto == null ? "" : produto.Nome) + " " + refeicao.Data.ToString("dd-MM-yyyy"), refeicao.Preco, refeicao.refUtilizador, conta.ID);
                    // The negated price is passed, so a booking priced 2.50 moves -2.50 on the
                    // account.
                    conta.Movimento(doc, -refeicao.Preco);
                }
                db.CommitIfStartedByMe(startTrans);
                return new RefeicaoAnulacaoResult("");
            }
            catch (Exception ex)
            {
                refeicao.Anuladas--;
                db.RollbackIfStartedByMe(startTrans);
                return new RefeicaoAnulacaoResult(ex.Message);
            }
        }
    }
}
