/*
 * Turns a product's allergen record into fourteen optional category entries for JSON or XML
 * clients. Each CatN getter reads the matching numeric field of the wrapped ProdutoAlergenico. If
 * the field is nonzero, it builds a fresh WebAlergenicoData holding the raw value, the enum text
 * for that value and the category's label from MioResources. Otherwise it returns null. The
 * setters are empty, so data only flows outward.
 */
using System.Xml.Serialization;
using QuabeLor;
using QuabeLor.Business.Familias;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Strings;
using Newtonsoft.Json;

namespace WebData.Refeicoes
{
    public class WebAlergenico : WebBase
    {
        public WebAlergenico()
        {
        }

        internal WebAlergenico(ProdutoAlergenico Internal)
        {
            this.Internal = Internal;
        }

        /// <summary>
        /// JsonIgnore and XmlIgnore keep the business object out of both serialized forms, so
        /// clients see only the CatN projections. The getter's cast fails for any object that is
        /// not a ProdutoAlergenico.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public new ProdutoAlergenico Internal
        {
            get { return (ProdutoAlergenico)base.Internal; }
            set { base.Internal = value; }
        }

        /// <summary>
        /// The getter returns null when no record is wrapped or the field is 0, so 0 means "not
        /// set" for every category. For example, Cat1 = 2 gives PresenteValor 2, Presente equal to
        /// the EnumT.ToString text of (AlergenicoTipos)2, and Texto equal to the Alergenicos_cat1
        /// label.
        /// </summary>
        public WebAlergenicoData Cat1
        {
            get
            {
                if (Internal == null)
                    return null;

                // The null check on Internal runs first, so a missing record and a zero field both
                // yield null instead of an exception.
                if (Internal.Cat1 == 0)
                    return null;

                return new WebAlergenicoData
                           {
                               PresenteValor = Internal.Cat1,
                               Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat1),
                               Texto = MioResources.Alergenicos_cat1
                           };
            }
            // The empty setter lets serializers treat the property as writable, but it discards
            // whatever is assigned.
            set { }
        }

        /// <summary>
        /// Cat2 to Cat14 repeat Cat1 line for line, and only the source field and the resource
        /// label change. Any change to the null-on-zero rule must be made in all fourteen
        /// properties.
        /// </summary>
        public WebAlergenicoData Cat2
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat2 == 0)
                    return null;

                // Every read builds a new object, so editing the returned instance never changes
                // the stored record, and two reads never return the same instance.
                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat2,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat2),
                    Texto = MioResources.Alergenicos_cat2
                };
            }
            set { }
        }

        public WebAlergenicoData Cat3
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat3 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat3,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat3),
                    Texto = MioResources.Alergenicos_cat3
                };
            }
            set { }
        }

        public WebAlergenicoData Cat4
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat4 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat4,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat4),
                    Texto = MioResources.Alergenicos_cat4
                };
            }
            set { }
        }

        /// <summary>
        /// The categories are independent, so any mix of them can be null at once, up to all
        /// fourteen for a record full of zeros.
        /// </summary>
        public WebAlergenicoData Cat5
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat5 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat5,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat5),
                    Texto = MioResources.Alergenicos_cat5
                };
            }
            set { }
        }

        public WebAlergenicoData Cat6
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat6 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat6,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat6),
                    Texto = MioResources.Alergenicos_cat6
                };
            }
            set { }
        }

        public WebAlergenicoData Cat7
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat7 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat7,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat7),
                    Texto = MioResources.Alergenicos_cat7
                };
            }
            set { }
        }

        /// <summary>
        /// The resource label fixes which category text is shown, whatever enum value the field
        /// holds.
        /// </summary>
        public WebAlergenicoData Cat8
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat8 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat8,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat8),
                    Texto = MioResources.Alergenicos_cat8
                };
            }
            set { }
        }

        public WebAlergenicoData Cat9
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat9 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat9,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat9),
                    Texto = MioResources.Alergenicos_cat9
                };
            }
            set { }
        }

        public WebAlergenicoData Cat10
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat10 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat10,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat10),
                    Texto = MioResources.Alergenicos_cat10
                };
            }
            set { }
        }

        public WebAlergenicoData Cat11
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat11 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat11,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat11),
                    Texto = MioResources.Alergenicos_cat11
                };
            }
            set { }
        }

        public WebAlergenicoData Cat12
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat12 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat12,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat12),
                    Texto = MioResources.Alergenicos_cat12
                };
            }
            set { }
        }

        public WebAlergenicoData Cat13
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat13 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat13,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat13),
                    Texto = MioResources.Alergenicos_cat13
                };
            }
            set { }
        }

        /// <summary>
        /// This is the last category. Another one would need a new field on ProdutoAlergenico, a
        /// new MioResources label and another property in this same pattern.
        /// </summary>
        public WebAlergenicoData Cat14
        {
            get
            {
                if (Internal == null)
                    return null;

                if (Internal.Cat14 == 0)
                    return null;

                return new WebAlergenicoData
                {
                    PresenteValor = Internal.Cat14,
                    Presente = EnumT.ToString((AlergenicoTipos)Internal.Cat14),
                    Texto = MioResources.Alergenicos_cat14
                };
            }
            set { }
        }
    }

    /// <summary>
    /// This is the carrier returned by every CatN getter. It has no behaviour, and each instance
    /// belongs to the single read that created it.
    /// </summary>
    public class WebAlergenicoData
    {
        /// <summary>
        /// Holds the name text for the stored value, as produced by EnumT.ToString.
        /// </summary>
        public string Presente { get; set; }

        /// <summary>
        /// Holds the label of the category itself, which is the same for every product.
        /// </summary>
        public string Texto { get; set; }
        
        /// <summary>
        /// Holds the raw stored number, always nonzero when this object exists, so clients can
        /// compare values without parsing the text.
        /// </summary>
        public int PresenteValor { get; set; }
    }
}
