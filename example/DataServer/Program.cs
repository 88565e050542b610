/*
 * Runs public methods of a type from the WebData assembly from the command line and prints the
 * last outcome as XML on standard output. Main starts the application with the database file and
 * resolves the type. It then walks the remaining arguments in segments split by a lone "+",
 * invoking one method per segment on a shared instance. Converter turns each string argument into
 * its parameter's type, and Print serializes the outcome. Exit code 2 means bad usage or a failed
 * lookup, 1 an exception thrown by the called method, and 0 success.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using QuabeLor.Sige3.Business;

namespace DataServer
{
    /// <summary>
    /// The data server's part: opens the database, calls a method of a WebData type with the
    /// arguments converted to its parameters, and prints the result as XML.
    /// Usage: DataServer.exe database Type Method [arguments...] [+ Method [arguments...]]...
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: DataServer.exe <database file> <Type> <Method> [arguments...]");
                return 2;
            }

            Sige3AppBase.Start(args[0]);
            Assembly webData = typeof(WebData.WebBase).Assembly;
            // The name is tried as given first, so a full name works; a short name such as Foo
            // falls back to WebData.Foo.
            Type type = webData.GetType(args[1]) ?? webData.GetType("WebData." + args[1]);
            if (type == null)
            {
                Console.Error.WriteLine("type not found: " + args[1]);
                return 2;
            }

            // Calls separated by a lone "+" run one after another on the same object, as the
            // data server does with a list: SelectAll + Sort Nome DESC + GetPage 0.
            object target = null;
            object result = null;
            MethodInfo method = null;
            int inicio = 2;
            while (inicio < args.Length)
            {
                // Example: for db T SelectAll + Sort Nome DESC, the first pass finds "+" at 3, so
                // valores is empty; inicio becomes 4, no "+" follows, fim is 6, and valores is
                // Nome, DESC.
                int fim = Array.IndexOf(args, "+", inicio);
                if (fim < 0) fim = args.Length;
                string nome = args[inicio];
                string[] valores = args.Skip(inicio + 1).Take(fim - inicio - 1).ToArray();
                // Overloads are told apart only by parameter count, not by parameter types; the
                // first match in reflection order wins.
                method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                    .FirstOrDefault(m => m.Name == nome && m.GetParameters().Length == valores.Length);
                if (method == null)
                {
                    Console.Error.WriteLine("method not found: " + nome + " with " + valores.Length + " arguments");
                    return 2;
                }

                // Created once, with non-public constructors allowed, and reused by later instance
                // calls so they share its state.
                if (!method.IsStatic && target == null) target = Activator.CreateInstance(type, true);
                ParameterInfo[] parametros = method.GetParameters();
                object[] argumentos = new object[valores.Length];
                for (int i = 0; i < valores.Length; i++)
                    argumentos[i] = Converter(valores[i], parametros[i].ParameterType);
                try
                {
                    result = method.Invoke(method.IsStatic ? null : target, argumentos);
                }
                catch (TargetInvocationException ex)
                {
                    Console.Error.WriteLine("error: " + ex.InnerException.Message);
                    return 1;
                }
                inicio = fim + 1;
            }

            // When the last call returns void, the object it acted on is printed instead, so a
            // chain ending in a mutating call still shows its effect.
            Print(method.ReturnType == typeof(void) ? target : result);
            return 0;
        }

        /// <summary>
        /// Enum names match ignoring case, and dates must be yyyy-MM-dd or yyyy-MM-ddTHH:mm; other
        /// types use invariant culture, so decimals take a dot.
        /// </summary>
        static object Converter(string valor, Type tipo)
        {
            if (tipo == typeof(string)) return valor;
            if (tipo.IsEnum) return Enum.Parse(tipo, valor, true);
            if (tipo == typeof(DateTime))
                return DateTime.ParseExact(valor, new[] { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
            return Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
        }

        static void Print(object valor)
        {
            Stream saida = Console.OpenStandardOutput();
            if (valor == null)
            {
                Console.WriteLine("<null />");
                return;
            }
            using (StreamWriter w = new StreamWriter(saida, new UTF8Encoding(false)))
            {
                // The serializer is built for the value's runtime type, not the method's declared
                // return type.
                new XmlSerializer(valor.GetType()).Serialize(w, valor);
                w.WriteLine();
            }
        }
    }
}
