// Stand-in for the product's installer, which can't be had here: it only says that it ran.
using System;
using System.Reflection;

namespace Installer
{
    internal static class Program
    {
        private static void Main()
        {
            Console.WriteLine("Installer stand-in ran: " + Assembly.GetExecutingAssembly().Location);
        }
    }
}
