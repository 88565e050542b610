/*
 * A DataObject record of refUtilizador, refPlano and refSectorEquitrac numbers, a ContaTipos Tipo
 * and an int Prioridade, 0 until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblUtilizadorConta : DataObject
    {
        public tblUtilizadorConta()
        {
        }

        public tblUtilizadorConta(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refPlano { get; set; }
        public QuabeLor.Business.Utilizadores.Contas.ContaTipos Tipo { get; set; }
        public int Prioridade { get; set; }
        public long refSectorEquitrac { get; set; }
    }
}
