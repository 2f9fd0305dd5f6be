/*
 * Runs one public static SqliteSelect method from the command line and prints what it returns. The
 * first argument picks the method by name together with the number of remaining arguments, which
 * are passed to it as strings.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace KasaDefterim
{
    class Program
    {
        static void Main(string[] args)
        {
            // UTF-8 without a byte order mark, so Turkish letters in the output print correctly
            // and no marker bytes come first.
            Console.OutputEncoding = new UTF8Encoding(false);
            MethodInfo[] cagrilar = typeof(SqliteSelect).GetMethods(BindingFlags.Public | BindingFlags.Static);
            if (args.Length == 0)
            {
                Console.WriteLine("Kullanim: dotnet run --project example -- <cagri> [argumanlar...]");
                Console.WriteLine("Cagrilar: " + String.Join(", ", cagrilar.Select(m => m.Name)));
                return;
            }
            // First throws when no method has both this name and this parameter count; a method
            // whose parameters are not strings fails inside Invoke.
            MethodInfo cagri = cagrilar.First(m => m.Name == args[0] && m.GetParameters().Length == args.Length - 1);
            object sonuc = cagri.Invoke(null, args.Skip(1).ToArray());
            if (sonuc is DataTable)
            {
                // A table prints one line per row, with its values separated by bars.
                foreach (DataRow satir in ((DataTable)sonuc).Rows)
                {
                    Console.WriteLine(String.Join(" | ", satir.ItemArray));
                }
            }
            else if (sonuc is String[])
            {
                Console.WriteLine(String.Join(" | ", (String[])sonuc));
            }
            else
            {
                Console.WriteLine(sonuc);
            }
        }
    }
}
