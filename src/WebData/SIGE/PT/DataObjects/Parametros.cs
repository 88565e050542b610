/*
 * Exposes application settings to the web layer as one object. Every getter reads the current
 * value directly from the static Params, Multibanco or Licenca members, so nothing is cached and
 * each read reflects the configuration at that moment. Every setter is empty, so values assigned
 * by a caller or during deserialization are silently discarded. The web region groups the menu and
 * meal options; the remaining properties cover the payment system, meal cancellation and booking
 * rules, email change, multiple canteens, grade download, the system ID and client login.
 */
using System;
using static QuabeLor.Business.MioApplication.SIGE.Web;
using static QuabeLor.Business.MioApplication.SIGE.Params;
using QuabeLor.Business.Licences;

namespace WebData.SIGE.PT.DataObjects
{
    public class Parametros
    {
        #region web
        public String CaminhoReport
        {
            get
            {
                return Params.WebCaminhoReport;
            }
            // This setter is empty, so assignments are ignored. The same holds for every property
            // in this class.
            set
            {
            }
        }

        public bool PermiteAnularRefeicoes
        {
            get
            {
                return Params.WebPermiteAnularRefeicoes;
            }
            set
            {
            }
        }

        public bool TakeAway
        {
            get
            {
                return Params.WebMenuTakeAway;
            }
            set
            {
            }
        }

        /// <summary>
        /// The take-away limits are ints passed straight through from Params, with no range check
        /// here.
        /// </summary>
        public int TakeAwayBebidasMax
        {
            get
            {
                return Params.WeTakeAwayBebidasMax;
            }
            set
            {
            }
        }

        public int TakeAwayPesoMax
        {
            get
            {
                return Params.WeTakeAwayPesoMax;
            }
            set
            {
            }
        }

        public bool Mensagens
        {
            get
            {
                return Params.WebMenuMensagens;
            }
            set
            {
            }
        }
        public bool Documentos
        {
            get
            {
                return Params.WebMenuDocumentos;
            }
            set
            {
            }
        }

        public bool Acessos
        {
            get
            {
                return Params.WebMenuAcessos;
            }
            set
            {
            }
        }
        
        
        
        /// <summary>
        /// This value is read as stored, with no inversion or combination with the Horarios flag.
        /// </summary>
        public bool EscondeHorario
        {
            get
            {
                return Params.WebMenuEscondeHorario;
            }
            set
            {
            }
        }

        public bool MostraEmentas
        {
            get
            {
                return Params.WebMostraEmentas;
            }
            set
            {
            }
        }

        public bool PermiteAlterarRefeicao
        {
            get
            {
                return Params.WebPermiteAlterarRefeicao;
            }
            set
            {
            }
        }

        public bool EscondeTurmas
        {
            get
            {
                return Params.WebMenuEscondeTurmas;
            }
            set
            {
            }
        }

        public bool Refeicoes
        {
            get
            {
                return Params.WebMenuRefeicoes;
            }
            set
            {
            }
        }

        public bool Notas
        {
            get
            {
                return Params.WebMenuNotas;
            }
            set
            {
            }
        }

        public bool Faltas
        {
            get
            {
                return Params.WebMenuFaltas;
            }
            set
            {
            }
        }

        public bool Horarios
        {
            get
            {
                return Params.WebMenuHorarios;
            }
            set
            {
            }
        }

        #endregion

        /// <summary>
        /// Unlike the other flags, this one is read from Multibanco.MultibancoVisivel rather than
        /// from Params.
        /// </summary>
        public bool SistemaMB
        {
            get
            {
                return Multibanco.MultibancoVisivel;
            }
            set
            {
            }
        }

        public bool EncEducAnulaRefeicao
        {
            get
            {
                return Params.WebEncEducAnulaRefeicao;
            }
            set
            {
            }
        }

        public bool AlunoAnulaRefeicao
        {
            get
            {
                return Params.WebAlunoAnulaRefeicao;
            }
            set
            {
            }
        }

        public bool AlunoNaoMarcaRefeicao
        {
            get
            {
                // AlunoNaoMarcaRefeicao and NotasDescarregar are read from Params members without
                // the Web prefix that most of the other properties use.
                return Params.AlunoNaoMarcaRefeicao;
            }
            set
            {
            }
        }

        public bool PermiteAlterarEmail
        {
            get
            {
                return Params.WebPermiteAlterarEmail;
            }
            set
            {
            }
        }

        public bool MultiRefeitorios
        {
            get
            {
                return Params.WebMultiRefeitorios;
            }
            set
            {
            }
        }

        public bool NotasDescarregar
        {
            get
            {
                return Params.NotasDescarregar;
            }
            set
            {
            }
        }

        public string SysID
        {
            get
            {
                // Returns the licence's SYSID unchanged, so the value depends on Licenca rather
                // than on Params.
                return Licenca.SYSID;
            }
            set
            {
            }
        }

        public int LoginClientes
        {
            get
            {
                // This is an int rather than a bool, passed through unchanged from
                // WebLoginClientes.
                return Params.WebLoginClientes;
            }
            set
            {
            }
        }


    }
}
