// Stand-in for the per-version recovery programs that the QS Recovery Tool's packages
// (packageData_1105/1302/1303) carry. The build packs it into each package with a package.txt
// naming the package; it prints which package it is and exits (1 when package.txt is missing,
// i.e. the package was not extracted beside it).
using System;
using System.IO;

namespace QSRecovery
{
    static class Program
    {
        static int Main()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "package.txt");
            if (!File.Exists(file))
            {
                Console.WriteLine("QS Recovery stand-in: package.txt missing");
                return 1;
            }
            Console.WriteLine("QS Recovery stand-in: package " + File.ReadAllText(file).Trim() + ", nothing to recover");
            return 0;
        }
    }
}
