/*
 * One product component of a scheduled menu: refMenuAgenda, refProduto and its MenuComponenteTipos
 * kind, built empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMenuAgendaComponente : DataObject
    {
        public tblMenuAgendaComponente()
        {
        }

        public tblMenuAgendaComponente(Database db)
            : base(db)
        {
        }

        public long refMenuAgenda { get; set; }
        public long refProduto { get; set; }
        public QuabeLor.Business.Menus.MenuComponenteTipos Tipo { get; set; }
    }
}
