using System;
using QuabeLor.Data;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Senhas
{
    public enum SenhaEstados
    {
        Activa = 0,
        Usada = 1,
        Anulada = 2
    }

    /// <summary>
    /// A meal ticket of a user: its bar code, day, period and state.
    /// </summary>
    public class SenhaCustom : tblSenhaCustom
    {
        public SenhaCustom()
        {
        }

        public SenhaCustom(Database db)
            : base(db)
        {
        }

        public string PeriodoNome
        {
            get
            {
                ProdPeriodo p = Obter<ProdPeriodo>(Database, refPeriodo);
                return p == null ? "" : p.Nome;
            }
        }

        /// <summary>
        /// Stores an active ticket of the user for the period, with its bar code and name.
        /// </summary>
        public static bool Import(long periodoID, long utilizadorID, DateTime data, string codigo, string nome)
        {
            SenhaCustom s = new SenhaCustom(Sige3AppBase.Database) { refPeriodo = periodoID, refUtilizador = utilizadorID, Data = data, Codigo = codigo, Nome = nome, Status = SenhaEstados.Activa };
            return s.Insert() > 0;
        }
    }

    public class SenhaCustomList : DataList<SenhaCustom>
    {
        public SenhaCustomList()
        {
        }

        public SenhaCustomList(Database db)
            : base(db)
        {
        }

        public void SelectRowByUtilizador(long utilizadorID)
        {
            Select("refUtilizador = @p0 ORDER BY Data DESC, ID DESC", utilizadorID);
        }
    }
}
