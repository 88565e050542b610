/*
 * A DataObject record of a Nome and five int limits, three Hora fields and two Dias fields; each
 * int stays 0 until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblRefeicaoRegra : DataObject
    {
        public tblRefeicaoRegra()
        {
        }

        public tblRefeicaoRegra(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public int HoraLimiteMarcacao { get; set; }
        public int DiasAntecedenciaMarcacao { get; set; }
        public int HoraLimiteAnulacao { get; set; }
        public int DiasAntecedenciaAnulacao { get; set; }
        public int HoraLimiteMulta { get; set; }
    }
}
