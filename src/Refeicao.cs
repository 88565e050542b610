/*
 * Holds the per-date data of a Refeicao as plain properties: state as both text and enum, the
 * PodeMarcar and PodeCancelar flags, dish strings, a decimal Preco, several long IDs and a
 * Marcadas count. Its one computed member is Compenentes. It reads a global POS parameter and
 * queries the database only when the meal type is RefeicoesModoEvidencias. It then finds the
 * MenuAgenda by RefeicaoAgendaID, loads that agenda's components, and converts each one to a
 * WebMenuComponente. RefeicaoAgendaID must be set before Compenentes is first read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using QuabeLor.Business;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Sige3.Business;
using WebData.Refeicoes;

public class Refeicao
{
    private MenuAgenda _MenuAgenda;
    /// <summary>
    /// Cache for Compenentes: null until the first successful load, then returned by every later
    /// read without touching the database.
    /// </summary>
    private List<WebMenuComponente> _Compenentes; 
    
    private DateTime _Data;
    private String _Estado;
    private bool _PodeMarcar;
    private bool _PodeCancelar;
    private string _Prato;
    private string _PratoAlternativo;
    private string _Sopa;
    private string _Sobremesa;
    private decimal _Preco;
    private long _RegraID;
    private long _RefeitorioID;
    private long _RefeicaoAgendaID;
    private long _PeriodoID;
    private int _Marcadas;
    /// <summary>
    /// Kept separately from the Estado string; setting one does not update the other.
    /// </summary>
    private RefeicaoEstados _EstadoEnum;

    public DateTime Data
    {
        get
        {
            return _Data;
        }

        set
        {
            _Data = value;
        }
    }

    public string Estado
    {
        get
        {
            return _Estado;
        }

        set
        {
            _Estado = value;
        }
    }

    public bool PodeMarcar
    {
        get
        {
            return _PodeMarcar;
        }

        set
        {
            _PodeMarcar = value;
        }
    }

    public bool PodeCancelar
    {
        get
        {
            return _PodeCancelar;
        }

        set
        {
            _PodeCancelar = value;
        }
    }

    public string Prato
    {
        get
        {
            return _Prato;
        }

        set
        {
            _Prato = value;
        }
    }

    public string PratoAlternativo
    {
        get
        {
            return _PratoAlternativo;
        }

        set
        {
            _PratoAlternativo = value;
        }
    }

    public string Sopa
    {
        get
        {
            return _Sopa;
        }

        set
        {
            _Sopa = value;
        }
    }

    public string Sobremesa
    {
        get
        {
            return _Sobremesa;
        }

        set
        {
            _Sobremesa = value;
        }
    }

    public decimal Preco
    {
        get
        {
            return _Preco;
        }

        set
        {
            _Preco = value;
        }
    }

    public long RegraID
    {
        get
        {
            return _RegraID;
        }

        set
        {
            _RegraID = value;
        }
    }

    public long RefeitorioID
    {
        get
        {
            return _RefeitorioID;
        }

        set
        {
            _RefeitorioID = value;
        }
    }

    public long RefeicaoAgendaID
    {
        get
        {
            return _RefeicaoAgendaID;
        }

        set
        {
            _RefeicaoAgendaID = value;
        }
    }

    public long PeriodoID
    {
        get
        {
            return _PeriodoID;
        }

        set
        {
            _PeriodoID = value;
        }
    }

    public int Marcadas
    {
        get
        {
            return _Marcadas;
        }

        set
        {
            _Marcadas = value;
        }
    }

    public RefeicaoEstados EstadoEnum
    {
        get
        {
            return _EstadoEnum;
        }

        set
        {
            _EstadoEnum = value;
        }
    }

    public void SetMenuAgenda(MenuAgenda menuAgenda)
    {
        _MenuAgenda = menuAgenda;
    }

    

    public List<WebData.Refeicoes.WebMenuComponente> Compenentes
    {
        get
        {
            // In any other meal mode the getter yields null rather than an empty list, so callers
            // must handle both null and empty.
            if (MioApplication.SIGE.POS.Params.TipoDeRefeicoes != TipoRefeicoes.RefeicoesModoEvidencias)
                return null;

            if (_Compenentes == null)
            {
                var menuAgenda = MenuAgenda.GetByRefeicaoAgenda(RefeicaoAgendaID);
                // When no MenuAgenda matches, a fresh empty list is returned and nothing is
                // cached, so the next read queries again.
                if (menuAgenda == null) return new List<WebData.Refeicoes.WebMenuComponente>();
                var lst = new MenuAgendaComponenteList(Sige3AppBase.Database);
                lst.SelectByrefMenuAgenda(menuAgenda.ID);
                // ConvertAll builds one WebMenuComponente per row, in the same order; storing the
                // result makes later reads take the cached branch.
                _Compenentes = lst.ConvertAll(p => new WebMenuComponente(p));
                return _Compenentes;
            }
            else
                return _Compenentes;

        }
        // Assigned values are discarded; reads always go through the getter's logic.
        set
        {
            
        }
    }
    
    }
