/*
 * Prints each error and warning it is given to the console, prefixed with its level.
 */
using System;
using Core.Lib.Interface;

namespace PdfExample
{
    public class ConsoleLogger : ICustomLogger
    {
        public void Error(string message)
        {
            Console.WriteLine("Error: " + message);
        }

        public void Warn(string message)
        {
            Console.WriteLine("Warn: " + message);
        }
    }
}
