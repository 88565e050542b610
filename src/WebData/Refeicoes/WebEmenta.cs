/*
 * Plain data shapes for a menu: named components grouped by period, or dishes grouped under a
 * product, each with a name and a MenuComponenteTipos.
 */
using System.Collections.Generic;
using QuabeLor.Business.Menus;


namespace WebData.Refeicoes
{
    public class WebEmenta
    {
        public WebEmenta()
        {
            // Created here so callers can Add at once. WebEmentaProduto.Pratos has no such setup
            // and starts null.
            Componentes = new List<WebEmentaProdutoComponente>();
        }

        public string Periodo { get; set; }

        public string Nome { get; set; }

        public List<WebEmentaProdutoComponente> Componentes { get; set; }
    }

    public class WebEmentaProduto
    {
        public string Produto { get; set; }

        public List<WebEmentaProdutoComponente> Pratos { get; set; }
    }

    public class WebEmentaProdutoComponente
    {
        public string Nome { get; set; }

        public MenuComponenteTipos Tipo { get; set; }
    }
}
