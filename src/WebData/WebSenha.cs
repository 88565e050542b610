/*
 * Web wrapper around a SenhaCustom that exposes its code, date, status, period name and name as
 * read-only properties, and imports tickets from an uploaded payload. All getters read through
 * Internal. ImportSenhas URL-decodes the payload, parses it as a JSON array of strings, and
 * imports each comma-separated line for the given period and user at the current application time.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Senhas;
using System.Xml.Schema;
using System.Web;
using QuabeLor.Types.Enums;
using QuabeLor.Types.Enums2;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebData
{
    public class WebSenha : WebBase
    {
        [XmlIgnore]
        new public QuabeLor.Business.Senhas.SenhaCustom Internal
        {
            get
            {
                // The fallback instance is not stored in base.Internal, so every read made before
                // a value is set creates a fresh empty SenhaCustom.
                if (base.Internal == null)
                {
                    return new SenhaCustom(Sige3AppBase.Database);
                }

                return (SenhaCustom)base.Internal;
            }
            set
            {
                base.Internal = value;
            }
        }

        public String CodigoBarras
        {
            get
            {
                return Internal.Codigo;
            }
            // This setter is empty, so assigned values are discarded. The same applies to Data,
            // Estado, Periodo and Nome.
            set
            {
            }
        }

        public DateTime Data
        {
            get
            {
                return Internal.Data;
            }
            set
            {
            }
        }

        public String Estado
        {
            get
            {
                return Internal.Status.ToString();
            }
            set
            {
            }
        }

        public String Periodo
        {
            get
            {
                return Internal.PeriodoNome;
            }
            set
            {
            }
        }

        public String Nome
        {
            get
            {
                return Internal.Nome.ToString();
            }
            set
            {
            }
        }

        public bool ImportSenhas(Int64 periodo_id,Int64 user_id, string dadosFicheiro)
        {
            string jsonDecoded = HttpUtility.UrlDecode(dadosFicheiro);
            List<String> senhas = JsonConvert.DeserializeObject<List<String>>(jsonDecoded);
            for (int i = 0; i < senhas.Count; i++)
            {
                string[] campos = senhas[i].Split(',');
                // Each line must have exactly three fields, such as "a,b,c", but only the first
                // two are passed to Import. The first bad line stops the loop and returns false,
                // leaving the earlier lines already imported.
                if (campos.Length != 3)
                    return false;
                if (SenhaCustom.Import(periodo_id, user_id, Sige3AppBase.Now, campos[0], campos[1]) == false)
                    return false;
            }

            return true;
        }

    }
}
