	/*
	 * Provides the list side of the web object layer. WebList is a non-generic base with a no-op
	 * Sort and a page count of 0. WebListBase<T> holds a List<T> of WebBase items and adds 15-line
	 * paging, reflection help, sorting and filling from a data-layer list. Fill wraps each source
	 * row in a new T by assigning the row to the item's Internal. GetPage<ListT> copies one page
	 * into a new list that still reports the full list's page count. WebPortaList loads
	 * AcessoPontoList rows from the database and fills itself with WebPorta items.
	 */
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Reflection;
	using QuabeLor.Business.ControloAcessos;
	using QuabeLor.Data;
	using QuabeLor.Data.Sige3;
	using QuabeLor.Forms.Data;
	using System.Xml.Serialization;
	using WebData.Bases;
	using QuabeLor;

namespace WebData.Bases
{
    public abstract class WebList
    {
        
        public virtual void Sort(string Column, string Order)
        {
            
        }

        public int NumerodePaginas { get { return 0; } set { } }
    }
}

namespace WebData
{
    public abstract class WebListBase<T> : WebList, IWebObject, IWebListBase where T : WebBase, new()
    {
		private const int _LinesPerPage = 15;
        private List<T> _List = new List<T>();
		private int _NumerodePaginas = 0;
        
		public abstract object GetPage(int PageNumber);

        public WebListBase()
        {
                
        }

        public WebMethodInfo MethodHelp(string MethodName)
        {
            // GetMethods returns public methods, including inherited ones; with overloads, the
            // first one whose name matches is taken.
            var mi = this.GetType().GetMethods().FirstOrDefault(m => m.Name == MethodName);
            return WebMethodInfo.Get(mi);
        }

        public List<WebMethodInfo> Help()
        {

            List<WebMethodInfo> lstHelp = new List<WebMethodInfo>();
            var methods = this.GetType().GetMethods();
            for (int i = 0; i < methods.Length; i++)
            {
                lstHelp.Add(WebMethodInfo.Get(methods[i]));
            }
            return lstHelp;

        }

        private string _ErrorMessage;
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set
            {
                _ErrorMessage = value;
            }
        }

        public object GetPage<ListT>(int PageNumber) where ListT: WebListBase<T>, new()
        {
            ListT js = new ListT();
            js.AddRange(GetPage(this, PageNumber));
            // Copied so the returned page reports the whole list's page count instead of
            // recomputing it from its own 15 items or fewer; with 31 items this gives 3, where the
            // page alone would give 1.
            js.NumerodePaginas = this.NumerodePaginas;
            return js;
        }

        #region IWebObject interface

            private bool _Valid = true;
            public bool Valid
            {
                get
                {
                    return _Valid;
                }
                set
                {
                    _Valid = value;
                }
            }

			public int NumerodePaginas { 
				
				get 
				{ 
					// 0 means not set, so the count is derived: 31 items give ceiling(31/15) = 3,
					// and an empty list gives 0. Any nonzero value assigned overrides this.
					if (_NumerodePaginas == 0)
						return (int)Math.Ceiling((double)_List.Count / _LinesPerPage);
					else 
						return _NumerodePaginas;
				} 
				
				set 
				{ 
					_NumerodePaginas = value;
				} 
			}

            public string TypeName { 
                get { return GetType().Name;}
                set {}
            }

            public ObjectTypes ObjectType { 
                get { return ObjectTypes.List; }
                set {}
            }

        #endregion

        public List<T> List { get { return _List; } set { _List = value; } }
        
        public void Add(T wu) { _List.Add(wu); }
        
        public void AddRange(IEnumerable<T> list)
        {
            _List.AddRange(list);
        }

        public void Clear()
        {
            _List.Clear();
        }

		public static List<T> GetPage(WebListBase<T> list, int PageNumber)
		{
			// Pages start at 0, which is always accepted, so an empty list yields an empty page 0.
			// For higher pages the first index must fall inside the list: with 31 items, pages 0
			// to 2 are valid and page 3 throws.
			if(PageNumber > 0 && PageNumber * _LinesPerPage >= list._List.Count)
				throw new Exception("Numero de Pagina Inválido");
			int start = PageNumber * _LinesPerPage;
			int end = start + _LinesPerPage;
			// Clips the last page: with 31 items, page 2 gives start 30 and end 31, one item.
			if (end > list._List.Count) end = list._List.Count;
			List<T> res = new List<T>();
			for (int i = start; i < end; i++) 
				res.Add(list._List[i]);
			return res;

		}

        public override void Sort(string ColumnName, string Order)
        {
            if (string.IsNullOrEmpty(Order)) Order = "ASC";
            Order = Order.ToUpper();
            // Sorting is done through a SortableBindingList wrapped around _List; any Order other
            // than DESC, in any case, sorts ascending.
            SortableBindingList<T> bindingList = new SortableBindingList<T>(_List);
            
            bindingList.Sort(ColumnName, (Order == "DESC") ? ListSortDirection.Descending : ListSortDirection.Ascending);
        }

        
        public virtual void SelectAll()
        {
        }

        /// <summary>
        /// Gets the item instance. Used to fill the list from an already populated list (from the persistent source - ADO.NET)
        /// </summary>
        /// <param name="Internal">The internal.</param>
        /// <returns></returns>
        public virtual T GetItemInstance(object Internal)
        {
            // The new() constraint on T allows this; assigning Internal runs WebBase's SetInternal
            // hook, so subclasses can convert the raw row.
            T item = new T();
            item.Internal = Internal;
            return item;
        }
        
        public void Fill(System.Collections.IList lst)
        {
            // Clearing first makes Fill replace the current contents rather than append to them.
            Clear();
            for (int i = 0; i < lst.Count; i++)
            {
                Add(GetItemInstance(lst[i]));
            }
        }

        [XmlIgnore]
        public object Internal
        {
            get
            {
                return _List;
            }
            set
            {
                _List = (List<T>) value;
            }
        }
        
    }

    public class WebPortaList : WebListBase<WebPorta>
    {
        public override void SelectAll()
        {
            // Fill passes each AcessoPonto row to a WebPorta, whose Internal casts it back to
            // AcessoPonto.
            AcessoPontoList lst = new AcessoPontoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            lst.SelectAll();
            Fill(lst);
        }

        public override object GetPage(int PageNumber)
        {
            return base.GetPage<WebPortaList>(PageNumber);
        }
    }
}
