/*
 * A DataObject record pairing a refUtilizador with a refAnoLectivo number and five bool flags:
 * AcessoAlmoco, AcessoUltimoTempo, AcessoFuros, AcessoLivre and UsaHorarioTurma, each false until
 * set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblUtilizadorAnoLectivo : DataObject
    {
        public tblUtilizadorAnoLectivo()
        {
        }

        public tblUtilizadorAnoLectivo(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refAnoLectivo { get; set; }
        public bool AcessoAlmoco { get; set; }
        public bool AcessoUltimoTempo { get; set; }
        public bool AcessoFuros { get; set; }
        public bool AcessoLivre { get; set; }
        public bool UsaHorarioTurma { get; set; }
    }
}
