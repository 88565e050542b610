using System;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Documentos.FechosCaixa
{
    /// <summary>
    /// A cash register of a point of sale, open or closed.
    /// </summary>
    public class Caixa : tblCaixa
    {
        public Caixa()
        {
        }

        public Caixa(Database db)
            : base(db)
        {
        }

        public static Caixa GetByID(long id)
        {
            return Obter<Caixa>(Sige3AppBase.Database, id);
        }

        public bool IsInCaixaAberta()
        {
            return Aberta;
        }
    }

    public class FechoCaixa
    {
        /// <summary>
        /// Opens the register at that time.
        /// </summary>
        public static bool ExecutaAbertura(bool startTrans, Caixa caixa, DateTime data, Operador operador, decimal fundo)
        {
            caixa.Aberta = true;
            caixa.DataAbertura = data;
            return caixa.Update();
        }
    }
}
